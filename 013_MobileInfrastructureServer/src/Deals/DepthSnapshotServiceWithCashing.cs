/*
 * Binds the generic by-id caching service to the price-snapshot request and response types.
 * Responses are turned into IDepthSnapshot objects by an async, symbol-dependent translator. The
 * class adds no logic of its own; sending requests and reusing results both happen in the base
 * class.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Trading;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Deals
{
    [Export(typeof(IDepthSnapshotServiceWithCashing))]
    public class DepthSnapshotServiceWithCashing
        : EntityByIdServiceWithCashing<IDepthSnapshot, ProtoTraderGetPriceSnapshotReq, ProtoTraderGetPriceSnapshotRes,
            ProtoTraderGetPriceSnapshotRes, IServerCommunicator>,
            IDepthSnapshotServiceWithCashing
    {
        public DepthSnapshotServiceWithCashing(IServerCommunicator communicator,
            IAsyncSymbolDependentTranslator<ProtoTraderGetPriceSnapshotRes, IDepthSnapshot> translator)
            : base(communicator, translator)
        {
        }
    }
}
