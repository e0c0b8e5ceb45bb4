/*
 * Holds the data for one symbol and time frame, together with a registry that maps identity
 * strings to data series. The Handle methods change Data and then raise DataChanged with the first
 * index the change affects; subscribers start recomputing from that index. Series arriving from
 * outside are created lazily, on the first update that carries their identity. A limit can hide
 * the bars past a given count: Count returns the limit while one is set, and OriginalCount always
 * returns the real size.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Domain.TrendBars;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public abstract class SmallChartSourceBase<TData> : ISmallChartSource
    where TData : IChartSourceData
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SmallChartSourceBase");

    /// <summary>
    /// Keys are compared with the current culture and ignore case, so identities that differ only
    /// in case count as the same entry.
    /// </summary>
    private readonly Dictionary<string, DataSeries> _seriesRegistry;
    private readonly ISmallIncomingIndicatorSeriesController _smallIncomingIndicatorSeriesController;
    /// <summary>
    /// A null value means no limit, so Count falls back to Data.Count.
    /// </summary>
    private int? _limitedCount;

    protected SmallChartSourceBase(string symbolName, ChartFramePeriod timeFrame, TData data, ISmallIncomingIndicatorSeriesController smallIncomingIndicatorSeriesController)
    {
        _smallIncomingIndicatorSeriesController = smallIncomingIndicatorSeriesController;
        Data = data;
        SymbolName = symbolName;
        TimeFrame = timeFrame;
        _seriesRegistry = new(StringComparer.CurrentCultureIgnoreCase);
    }

    protected TData Data { get; }

    public string SymbolName { get; }

    public ChartFramePeriod TimeFrame { get; }

    public int Count => _limitedCount ?? OriginalCount;

    public int OriginalCount => Data.Count;

    public int GetIndexByOpenTime(DateTime time, bool estimated)
    {
        // The time is converted to a zero offset before Data looks it up.
        return Data.GetIndexByOpenTime(time.ToDateTimeWithZeroOffset(), estimated);
    }

    public event Action<int>? DataChanged;

    public void RegisterOutgoingIndicatorSeries(ISmallOutgoingIndicatorSeries indicatorSeries)
    {
        // A duplicate identity throws InvalidOperationException here, before the Add in
        // RegisterSeries would throw ArgumentException.
        if (_seriesRegistry.ContainsKey(indicatorSeries.Identity))
        {
            throw new InvalidOperationException();
        }

        RegisterSeries(indicatorSeries.Identity, indicatorSeries);
    }

    public void RegisterIncomingIndicatorSeries(string identity)
    {
        // A known identity needs no load. For an unknown one the controller is asked to load it,
        // and the series appears once HandleIncomingIndicatorSeriesUpdate first receives values.
        if (_seriesRegistry.ContainsKey(identity))
        {
            return;
        }

        _smallIncomingIndicatorSeriesController.Load(identity);
    }

    public DataSeries GetDataSeriesByIdentity(string identity)
    {
        if (!_seriesRegistry.TryGetValue(identity, out var seriesBase))
        {
            throw new InvalidOperationException($"DataSeries with identity `{identity}` not found.");
        }

        return seriesBase;
    }

    public bool ContainsDataSeries(DataSeries dataSeries)
    {
        // Outgoing series are matched by identity; every other series is matched through
        // ContainsValue, which scans every registered value.
        return dataSeries is ISmallOutgoingIndicatorSeries outgoingSeries
            ? _seriesRegistry.ContainsKey(outgoingSeries.Identity)
            : _seriesRegistry.ContainsValue(dataSeries);
    }

    public void HandleHistoryLoad(IChartSourceData? data)
    {
        if (data == null)
        {
            return;
        }

        Data.InsertRange(data);
        // Index 0 tells handlers that everything from the first bar onward may have changed.
        DataChanged.Raise(0);
    }

    public void HandleLiveUpdate(IChartSourceData? data)
    {
        if (data == null)
        {
            return;
        }

        var count = Data.AddRange(data);
        // The reported index is the current count minus the number AddRange returned. For example,
        // with 102 bars after the call and a return of 3, handlers receive 99.
        DataChanged.Raise(Data.Count - count);
    }

    public void HandleReload(IChartSourceData? data)
    {
        // Clearing happens even when data is null, so a null reload leaves the source empty and
        // still raises DataChanged.
        Data.Clear();
        if (data != null)
        {
            Data.AddRange(data);
        }

        DataChanged.Raise(0);
    }

    public void HandleIncomingIndicatorSeriesUpdate(string indicatorSeriesIdentity, int index, double[] values)
    {
        SmallIncomingIndicatorSeries seriesBase;
        if (_seriesRegistry.TryGetValue(indicatorSeriesIdentity, out var valueSeries))
        {
            // An identity that is already held by a series of another kind throws instead of being
            // overwritten.
            seriesBase = valueSeries as SmallIncomingIndicatorSeries ?? throw new InvalidOperationException();
        }
        else
        {
            seriesBase = new SmallIncomingIndicatorSeries(this);
            RegisterSeries(indicatorSeriesIdentity, seriesBase);
        }

        seriesBase.Update(index, values);
    }

    protected void RegisterSeries(string identity, DataSeries series)
    {
        _seriesRegistry.Add(identity, series);
    }

    public bool IsLimitedCount => _limitedCount.HasValue;

    public void LimitCount(int limitedCount)
    {
        // Valid limits run from 0 to OriginalCount, both ends included.
        if (limitedCount < 0 || limitedCount > OriginalCount)
        {
            throw new InvalidOperationException();
        }

        _limitedCount = limitedCount;
    }

    public void ResetLimitCount(int entranceCount)
    {
        if (entranceCount < 0)
        {
            _logger.Info($"Entrance count {entranceCount}");
            _logger.Error("Entrance count is negative", false);
        }

        // A count below OriginalCount becomes the limit; any other count clears it. With 500 bars,
        // 300 gives Count 300 and 600 gives Count 500. A negative count is logged and is still
        // stored.
        _limitedCount = entranceCount < OriginalCount
            ? entranceCount
            : null;
    }
}
