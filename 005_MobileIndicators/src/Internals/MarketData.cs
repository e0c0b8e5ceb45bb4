/*
 * Maps a ChartFramePeriod to its MarketSeries, and the attributes hide both the interface and its
 * method from IDE completion lists.
 */
using System.ComponentModel;
using Mobile.Domain.ChartFrames;

namespace Mobile.Indicators.Internals;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface MarketData
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    MarketSeries GetSeries(ChartFramePeriod timeFrame);
}
