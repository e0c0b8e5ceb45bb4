/*
 * Caches chart sources in two levels: first by symbol, ignoring case with ordinal comparison, then
 * by frame period, using the frame's own equality. Get and Contains only look entries up.
 * GetOrCreate builds a source the first time a pair is requested, choosing a tick source for
 * one-tick frames and a bar source for every other frame.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public class SmallChartSourceStorage : ISmallChartSourceStorage
{
    private readonly Dictionary<string, Dictionary<ChartFramePeriod, ISmallChartSource>> _smallChartSources;
    private readonly ISmallIncomingIndicatorSeriesController _smallIncomingIndicatorSeriesController;

    public SmallChartSourceStorage(ISmallIncomingIndicatorSeriesController smallIncomingIndicatorSeriesController)
    {
        _smallIncomingIndicatorSeriesController = smallIncomingIndicatorSeriesController;
        _smallChartSources = new(StringComparer.OrdinalIgnoreCase);
    }

    public ISmallChartSource? Get(string symbolName, ChartFramePeriod timeFrame)
    {
        if (_smallChartSources.TryGetValue(symbolName, out var registeredTimeFrames)
            && registeredTimeFrames.TryGetValue(timeFrame, out var smallChartSource))
        {
            return smallChartSource;
        }

        return null;
    }

    public ISmallChartSource GetOrCreate(string symbolName, ChartFramePeriod timeFrame)
    {
        if (_smallChartSources.TryGetValue(symbolName, out var registeredTimeFrames)
            && registeredTimeFrames.TryGetValue(timeFrame, out var outSmallChartSource))
        {
            return outSmallChartSource;
        }

        // When the symbol is missing, TryGetValue leaves registeredTimeFrames null, so a new inner
        // dictionary is created. Storing it again when the symbol already exists changes nothing.
        registeredTimeFrames ??= new();
        _smallChartSources[symbolName] = registeredTimeFrames;

        outSmallChartSource = CreateInternal(symbolName, timeFrame);
        registeredTimeFrames[timeFrame] = outSmallChartSource;
        return outSmallChartSource;
    }

    public bool Contains(string symbolName, ChartFramePeriod timeFrame)
    {
        return _smallChartSources.TryGetValue(symbolName, out var registeredTimeFrames)
            && registeredTimeFrames.ContainsKey(timeFrame);
    }

    /// <summary>
    /// Sources are yielded lazily, so adding a source while a caller is still enumerating makes the
    /// enumeration throw.
    /// </summary>
    public IEnumerable<ISmallChartSource> Enumerate()
    {
        foreach (var frame in _smallChartSources.Values)
        {
            foreach (var smallChartSource in frame.Values)
            {
                yield return smallChartSource;
            }
        }
    }

    private ISmallChartSource CreateInternal(string symbolName, ChartFramePeriod timeFrame)
    {
        // Only a TickFramePeriod whose Value is T1 gets the tick source; larger tick frames get
        // the bar source.
        return timeFrame is TickFramePeriod { Value: TickBarVolume.T1 }
            ? new SmallTicksChartSource(symbolName, timeFrame, _smallIncomingIndicatorSeriesController)
            : new SmallBarsChartSource(symbolName, timeFrame, _smallIncomingIndicatorSeriesController);
    }
}
