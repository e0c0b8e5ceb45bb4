/*
 * Requests tick-bar history for one symbol and period, ending at endTime, converted to
 * milliseconds since 1970. The range is bounded either by a start time or by a bar count, and the
 * request is sent from the constructor, so building the promise starts the call. The
 * communicator's completion is passed to OnHistoryReceived, which resolves this promise with a
 * ChartSourcePromiseResult.
 */
using System;
using System.Threading;
using Core.BrokerConfiguration;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Connection.Translators;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public partial class GetTickBarsHistoryPromise : Promise<ChartSourcePromiseResult>
{
    private readonly ProtoTickbarPeriod _protoPeriod;
    private readonly IProtoTickBarTranslator _protoTickBarTranslator;
    private readonly ISymbol _symbolModel;

    [Obsolete("Use async await instead")]
    public GetTickBarsHistoryPromise(
        ISymbol symbolModel,
        TickFramePeriod tickFramePeriod,
        DateTime? fromTimestamp,
        DateTime endTime,
        int? count,
        IServerCommunicator serverCommunicator,
        IProtoTickBarTranslator protoTickBarTranslator,
        CancellationToken cancellationToken) : base(cancellationToken)
    {
        _symbolModel = symbolModel;
        _protoPeriod = tickFramePeriod.Value.ToProto();
        _protoTickBarTranslator = protoTickBarTranslator;

        var request = new ProtoGetTickbarsReq
        {
            SymbolId = _symbolModel.Id,
            Period = _protoPeriod,
            ToTimestamp = endTime.GetTotalMillisecondsFrom1970()
        };

        // fromTimestamp wins when both bounds are given, and count is then not sent.
        if (fromTimestamp.HasValue)
        {
            request.FromTimestamp = fromTimestamp.Value.GetTotalMillisecondsFrom1970();
        }
        else if (count.HasValue)
        {
            request.Count = (uint)count.Value;
        }
        else
        {
            // The exception is thrown from the constructor before any request goes out.
            throw new InvalidOperationException("Both fromTimestamp and count are null");
        }

        // The cancellation token goes to both the base promise and the request.
        serverCommunicator.SendRequestAsPromise(request, cancellationToken)
            .OnCompleted(OnHistoryReceived);
    }
}
