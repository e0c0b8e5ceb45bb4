/*
 * Finds the price on the other side of a deal at its execution time by asking the server for tick
 * data. It returns null when no tick comes back.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Deals;

[Export(InstanceKind.Singleton, typeof(IDealOppositePriceRequester))]
public class DealOppositePriceRequester : ReadyStatusWrapper, IDealOppositePriceRequester
{
    private readonly IServerCommunicator _serverCommunicator;

    public DealOppositePriceRequester(IServerCommunicator serverCommunicator) :
        base(serverCommunicator)
    {
        _serverCommunicator = serverCommunicator;
    }

    public async Task<decimal?> RequestPrice(ISymbol symbol, TradeSide tradeSide, DateTime executionTimestamp, IPublicCancellationToken cancellationToken)
    {
        // A buy is priced from bid ticks and a sell from ask ticks. MaxRows of 1 asks the server
        // for a single tick.
        var request = new ProtoGetTickDataReq
        {
            SymbolId = symbol.Id,
            Type = tradeSide == TradeSide.Buy ? ProtoQuoteType.BID : ProtoQuoteType.ASK,
            MaxRows = 1
        };
        // The upper bound of the tick range is set one millisecond after the execution time, so
        // the range ends just past that moment.
        request.SetTo(executionTimestamp.AddMilliseconds(1));

        var result = await _serverCommunicator.SendRequestAsTask<ProtoGetTickDataRes>(request, cancellationToken);

        // A failed request and an empty tick list both give null. Otherwise the first tick's
        // server quote is converted to a decimal.
        if (result.Succeed && result.Response.TickData.Any())
        {
            return result.Response.TickData.First().Tick.ToDecimalFromServerQuote();
        }

        return null;
    }
}
