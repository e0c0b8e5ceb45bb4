/*
 * Exposes deal lookup by id as a singleton: it passes the server communicator and the
 * proto-to-domain deal translator to the generic EntityByIdServiceWithCashing base, which holds
 * all of the request logic.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Trading;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Deals;

[Export(InstanceKind.Singleton, typeof(IDealByIdService))]
public class DealByIdService : EntityByIdServiceWithCashing<IDeal, ProtoTraderGetDealReq, ProtoTraderGetDealRes, ProtoDeal, IServerCommunicator>, IDealByIdService
{
    public DealByIdService(IServerCommunicator communicator, IProtoDealToDealTranslator protoProtoDealTranslator)
        : base(communicator, protoProtoDealTranslator)
    {
    }
}
