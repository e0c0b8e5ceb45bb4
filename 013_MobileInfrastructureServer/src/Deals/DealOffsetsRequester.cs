/*
 * Asks the server for the offsets of one deal and returns them as a domain DealOffsets wrapped in
 * a Result. The request goes through the server communicator. That same communicator also drives
 * this object's ready status through the ReadyStatusWrapper base.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Deals;

[Export(InstanceKind.Singleton, typeof(IDealOffsetsRequester))]
public class DealOffsetsRequester : ReadyStatusWrapper, IDealOffsetsRequester
{
    private readonly IServerCommunicator _communicator;
    private readonly IOffsetTranslator _translator;

    public DealOffsetsRequester(IServerCommunicator communicator, IOffsetTranslator translator) :
        base(communicator)
    {
        _communicator = communicator;
        _translator = translator;
    }

    public async Task<Result<IDealOffsets>> RequestDealOffsetList(long dealId, IPublicCancellationToken publicCancellationToken)
    {
        var request = new ProtoDealOffsetListReq
        {
            DealId = dealId
        };

        var result = await _communicator.SendRequestAsTask<ProtoDealOffsetListRes>(request, publicCancellationToken);

        // A failed request becomes an Error that carries no details, and the response is not read
        // in that case.
        if (!result.Succeed)
        {
            return new Error<IDealOffsets>();
        }

        // Both proto lists go through the same offset translator one item at a time. An empty
        // proto list gives an empty array, not null.
        var offsetByDomain = result.Response.OffsetBy
            .Select(protoObject => _translator.ToDomain(protoObject))
            .ToArray();
        var offsettingDomain = result.Response.Offsetting
            .Select(protoObject => _translator.ToDomain(protoObject))
            .ToArray();

        var dealOffsetList = new DealOffsets(offsetByDomain, offsettingDomain);
        return new Ok<IDealOffsets>(dealOffsetList);
    }
}
