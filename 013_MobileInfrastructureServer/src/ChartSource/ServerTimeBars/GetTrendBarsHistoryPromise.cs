using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;
using Mobile.Infrastructure.Server.Trendbars.Translators;

namespace Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;

/// <summary>
/// Requests the time bars of one symbol and time frame. A time frame the server has no period for
/// (for example 6 minutes or 2 days) is built from a shorter server period whose bars are grouped
/// by the frame's open time. The last bar is the live bar when its period contains the present moment.
/// For Heikin-Ashi the finished bars are converted; the live bar stays a real bar, so that live
/// quotes can keep updating it.
/// </summary>
public sealed class GetTrendBarsHistoryPromise : Promise<HistoricalTrendBarsPromiseResult>,
    IGetHistoricalDataFromServerPromise<HistoricalTrendBarsPromiseResult>
{
    private readonly bool _isHeikinAshi;
    private readonly IProtoTrendBarTranslator _protoTrendBarTranslator;
    private readonly IServerCommunicator _serverCommunicator;
    private readonly ISymbol _symbol;
    private readonly TimeFrame _timeFrame;
    private readonly ProtoGetTrendbarsReq _request;
    private readonly int _groupFactor;
    private bool _begun;

    public GetTrendBarsHistoryPromise(bool isHeikinAshi, ISymbol symbol, TimeFrame timeFrame, DateTime? fromTimestamp,
        DateTime toTimestamp, uint? count, IServerCommunicator serverCommunicator,
        IProtoTrendBarTranslator protoTrendBarTranslator, CancellationToken cancellationToken)
        : base(cancellationToken)
    {
        _isHeikinAshi = isHeikinAshi;
        _symbol = symbol;
        _timeFrame = timeFrame;
        _serverCommunicator = serverCommunicator;
        _protoTrendBarTranslator = protoTrendBarTranslator;

        var (period, baseTimeFrame) = ToServerPeriod(timeFrame);
        _groupFactor = Math.Max(1, timeFrame.GetLengthInMinutes() / baseTimeFrame.GetLengthInMinutes());

        _request = new ProtoGetTrendbarsReq
        {
            SymbolId = symbol.Id,
            Period = period,
            ToTimestamp = toTimestamp.GetTotalMillisecondsFrom1970()
        };

        // A start time takes precedence over a count; one of the two is required.
        if (fromTimestamp != null)
        {
            _request.FromTimestamp = fromTimestamp.Value.GetTotalMillisecondsFrom1970();
        }
        else if (count != null)
        {
            _request.Count = checked(count.Value * (uint)_groupFactor);
        }
        else
        {
            throw new InvalidOperationException("Both fromTimestamp and count are null");
        }
    }

    public IPromise<HistoricalTrendBarsPromiseResult> Begin()
    {
        if (_begun)
        {
            return this;
        }

        _begun = true;
        _serverCommunicator.SendRequestAsPromise(_request, CancellationToken)
            .OnCompleted(OnResponse);

        return this;
    }

    private void OnResponse(PromiseResultWithResponse response)
    {
        if (!response.Succeed || response.Response is not ProtoGetTrendbarsRes trendbarsRes ||
            trendbarsRes.ShouldSerializeErrorCode())
        {
            RaiseCompleted(HistoricalTrendBarsPromiseResult.Failure);
            return;
        }

        List<TrendBar> bars;
        try
        {
            var digits = _symbol.DigitsInfo.Digits;
            bars = trendbarsRes.Trendbar
                .OrderBy(bar => bar.UtcTimestampInMinutes)
                .Select(bar => _protoTrendBarTranslator.Translate(bar, digits,
                    checked((ulong)(bar.Low + (long)bar.DeltaClose))))
                .ToList();
        }
        catch (OverflowException)
        {
            RaiseCompleted(HistoricalTrendBarsPromiseResult.Failure);
            return;
        }

        if (_groupFactor > 1)
        {
            bars = Group(bars, _timeFrame);
        }

        TrendBar liveBar = null;
        if (bars.Count > 0 && IsLive(bars[^1]))
        {
            liveBar = bars[^1];
            bars.RemoveAt(bars.Count - 1);
        }

        TrendBar[] finished = _isHeikinAshi ? ToHeikinAshi(bars) : bars.ToArray();

        RaiseCompleted(new HistoricalTrendBarsPromiseResult(true, finished, liveBar, trendbarsRes.HasMore));
    }

    /// <summary>
    /// Only the bar of the present period is live: an older page ends just before the first loaded bar, and its
    /// newest bar, whose period holds that end time, is finished.
    /// </summary>
    private bool IsLive(TrendBar bar)
    {
        return bar.OpenDateTime.DateTime.AddMinutes(_timeFrame.GetLengthInMinutes()) > DateTime.UtcNow;
    }

    /// <summary>
    /// Merges consecutive bars that share the frame's open time: first open, highest high, lowest
    /// low, last close, summed volume.
    /// </summary>
    private static List<TrendBar> Group(List<TrendBar> bars, TimeFrame timeFrame)
    {
        var result = new List<TrendBar>(bars.Count);
        TrendBar current = null;
        DateTime currentOpen = default;

        foreach (var bar in bars)
        {
            var open = timeFrame.CutToOpenByNewYorkRegardlessIsInvalidTime(bar.OpenDateTime.DateTime);
            if (current != null && open == currentOpen)
            {
                current = TrendBarFactory.Create(currentOpen, current.Open, Math.Max(current.High, bar.High),
                    Math.Min(current.Low, bar.Low), bar.Close, current.TickVolume + bar.TickVolume);
                result[^1] = current;
                continue;
            }

            currentOpen = open;
            current = TrendBarFactory.Create(open, bar.Open, bar.High, bar.Low, bar.Close, bar.TickVolume);
            result.Add(current);
        }

        return result;
    }

    /// <summary>
    /// The first bar is seeded with its own open and close as the previous Heikin-Ashi bar.
    /// </summary>
    public static TrendBar[] ToHeikinAshi(IReadOnlyList<TrendBar> bars)
    {
        var result = new TrendBar[bars.Count];
        double previousOpen = 0, previousClose = 0;

        for (var i = 0; i < bars.Count; i++)
        {
            var bar = bars[i];
            if (i == 0)
            {
                previousOpen = bar.Open;
                previousClose = bar.Close;
            }

            var (open, high, low, close) = HeikinAshiMath.CalculateHeikinAshi(previousOpen, previousClose,
                bar.Open, bar.High, bar.Low, bar.Close);
            var openTime = bar.OpenDateTime;
            result[i] = new TrendBar(in openTime, open, high, low, close, bar.TickVolume);

            previousOpen = open;
            previousClose = close;
        }

        return result;
    }

    /// <summary>
    /// The server period used for a time frame, and the time frame that period stands for.
    /// </summary>
    private static (ProtoTrendbarPeriod Period, TimeFrame BaseTimeFrame) ToServerPeriod(TimeFrame timeFrame) => timeFrame switch
    {
        TimeFrame.Minute => (ProtoTrendbarPeriod.M1, TimeFrame.Minute),
        TimeFrame.Minute2 => (ProtoTrendbarPeriod.M2, TimeFrame.Minute2),
        TimeFrame.Minute3 => (ProtoTrendbarPeriod.M3, TimeFrame.Minute3),
        TimeFrame.Minute4 => (ProtoTrendbarPeriod.M4, TimeFrame.Minute4),
        TimeFrame.Minute5 => (ProtoTrendbarPeriod.M5, TimeFrame.Minute5),
        TimeFrame.Minute6 or TimeFrame.Minute7 or TimeFrame.Minute8 or TimeFrame.Minute9 => (ProtoTrendbarPeriod.M1, TimeFrame.Minute),
        TimeFrame.Minute10 => (ProtoTrendbarPeriod.M10, TimeFrame.Minute10),
        TimeFrame.Minute15 => (ProtoTrendbarPeriod.M15, TimeFrame.Minute15),
        TimeFrame.Minute20 => (ProtoTrendbarPeriod.M10, TimeFrame.Minute10),
        TimeFrame.Minute30 => (ProtoTrendbarPeriod.M30, TimeFrame.Minute30),
        TimeFrame.Minute45 => (ProtoTrendbarPeriod.M15, TimeFrame.Minute15),
        TimeFrame.Hour => (ProtoTrendbarPeriod.H1, TimeFrame.Hour),
        TimeFrame.Hour2 or TimeFrame.Hour3 or TimeFrame.Hour6 or TimeFrame.Hour8 => (ProtoTrendbarPeriod.H1, TimeFrame.Hour),
        TimeFrame.Hour4 => (ProtoTrendbarPeriod.H4, TimeFrame.Hour4),
        TimeFrame.Hour12 => (ProtoTrendbarPeriod.H12, TimeFrame.Hour12),
        TimeFrame.Daily => (ProtoTrendbarPeriod.D1, TimeFrame.Daily),
        TimeFrame.Day2 or TimeFrame.Day3 => (ProtoTrendbarPeriod.D1, TimeFrame.Daily),
        TimeFrame.Weekly => (ProtoTrendbarPeriod.W1, TimeFrame.Weekly),
        TimeFrame.Monthly => (ProtoTrendbarPeriod.MN1, TimeFrame.Monthly),
        _ => throw new ArgumentOutOfRangeException(nameof(timeFrame))
    };
}
