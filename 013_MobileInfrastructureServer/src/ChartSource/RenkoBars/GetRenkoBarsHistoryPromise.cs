/*
 * Requests renko-bar history for one symbol and brick height from the server. It completes with
 * the finished bricks, a live quote and the server's has-more flag. The constructor builds the
 * request up to an end time, from either a start timestamp or a bar count, and sends it. On reply,
 * OnRequestCompleted sorts the outcome into a failure, an empty success or a full aggregation. For
 * a full aggregation, each returned bid is translated and fed in order to a fresh aggregator
 * seeded with the response's start price. That aggregator is then flushed without its live bar.
 */
using System;
using System.Threading;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

public class GetRenkoBarsHistoryPromise : Promise<ChartSourceWithLiveDataPromiseResult<ChartQuote?>>
{
    private readonly IProtoRenkoBidTranslator _protoRenkoBidTranslator;
    private readonly IRenkoBarAggregatorFactory _renkoBarAggregatorFactory;
    private readonly RenkoFramePeriod _renkoFramePeriod;
    private readonly ISymbol _symbolModel;

    [Obsolete("Use async await instead")]
    public GetRenkoBarsHistoryPromise(
        ISymbol symbolModel,
        RenkoFramePeriod renkoFramePeriod,
        DateTime? fromTimestamp,
        DateTime endTime,
        int? count,
        IServerCommunicator serverCommunicator,
        IProtoRenkoBidTranslator protoRenkoBidTranslator,
        IRenkoBarAggregatorFactory renkoBarAggregatorFactory,
        CancellationToken cancellationToken) : base(cancellationToken)
    {
        _symbolModel = symbolModel;
        _renkoFramePeriod = renkoFramePeriod;
        _protoRenkoBidTranslator = protoRenkoBidTranslator;
        _renkoBarAggregatorFactory = renkoBarAggregatorFactory;

        // The checked casts throw OverflowException from the constructor if the brick height,
        // symbol id or end time does not fit its unsigned field. For example, an end time before
        // 1970 gives a negative millisecond count and throws.
        var getRenkoReq = new ProtoGetRenkoReq
        {
            Height = checked((uint)renkoFramePeriod.Value),
            SymbolId = checked((uint)_symbolModel.Id),
            ToTimestamp = checked((ulong)endTime.GetTotalMillisecondsFrom1970())
        };

        // A start timestamp takes precedence: if both it and a count are given, the count is never
        // sent.
        if (fromTimestamp != null)
        {
            getRenkoReq.FromTimestamp = checked((ulong)fromTimestamp.Value.GetTotalMillisecondsFrom1970());
        }
        else
        {
            if (count == null)
            {
                throw new InvalidOperationException("Both fromTimestamp and count are null");
            }

            getRenkoReq.Count = checked((uint)count.Value);
        }

        // The fields are assigned before the request is sent because OnRequestCompleted reads them
        // to build the aggregator.
        serverCommunicator.SendRequestAsPromise(getRenkoReq, cancellationToken)
            .OnCompleted(OnRequestCompleted);
    }

    private void OnRequestCompleted(PromiseResultWithResponse response)
    {
        // A failed transport result and a reply of an unexpected type are both reported as
        // MarketClosed.
        if (!response.Succeed || response.Response is not ProtoGetRenkoRes getRenkoRes)
        {
            RaiseCompleted(ChartSourceWithLiveDataPromiseResult<ChartQuote?>.CreateFail(ChartSourceErrorType.MarketClosed));

            return;
        }

        // A set error code wins over any bar data in the reply. Only this exact string maps to
        // RequestFrequencyExceeded; any other code becomes Unknown.
        if (getRenkoRes.ShouldSerializeErrorCode())
        {
            var errorType = getRenkoRes.ErrorCode == "REQUEST_FREQUENCY_EXCEEDED"
                ? ChartSourceErrorType.RequestFrequencyExceeded
                : ChartSourceErrorType.Unknown;

            RaiseCompleted(ChartSourceWithLiveDataPromiseResult<ChartQuote?>.CreateFail(errorType));

            return;
        }

        // If either the start price or the start timestamp is absent, the aggregator has no
        // baseline. The result is then an empty success that still forwards HasMore.
        if (getRenkoRes.ShouldSerializeStartPrice() == false || getRenkoRes.ShouldSerializeStartTimestamp() == false)
        {
            RaiseCompleted(ChartSourceWithLiveDataPromiseResult<ChartQuote?>.CreateSuccess(
                TrendBarsSourceData.Empty, hasMoreData: getRenkoRes.HasMore));

            return;
        }

        var initialQuote = _protoRenkoBidTranslator.TranslateInitialQuote(getRenkoRes);
        // The initial quote fixes the aggregator's first one-brick price band and the time of the
        // first live bar.
        var barAggregator = _renkoBarAggregatorFactory.Create(_symbolModel, _renkoFramePeriod, initialQuote);

        try
        {
            foreach (var protoRenkoBid in getRenkoRes.Renkobid)
            {
                // Bids are applied in server order. Each one may append completed bricks or move
                // the live bar.
                barAggregator.Apply(_protoRenkoBidTranslator.Translate(protoRenkoBid));
            }

            // Passing withLive false returns only completed bricks; the unfinished brick reaches
            // the caller through GetLiveQuote instead.
            var aggregateResult = barAggregator.Flush(withLive: false);

            RaiseCompleted(
                ChartSourceWithLiveDataPromiseResult<ChartQuote?>.CreateSuccess(liveData: barAggregator.GetLiveQuote(),
                    data: aggregateResult.Result, hasMoreData: getRenkoRes.HasMore));
        }
        catch (OverflowException)
        {
            RaiseCompleted(ChartSourceWithLiveDataPromiseResult<ChartQuote?>.CreateFail(ChartSourceErrorType.MarketClosed));
        }
    }
}
