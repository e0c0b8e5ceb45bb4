/*
 * Groups the price and volume series for one time frame, and each series is read by index through
 * DataSeries. The EditorBrowsable attributes hide the interface and every member from IDE
 * completion lists without changing how the members can be called.
 */
using System.ComponentModel;

namespace Mobile.Indicators.Internals
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface MarketSeries
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries Open { get; }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries High { get; }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries Low { get; }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries Close { get; }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries TickVolume { get; }
        
        /// <summary>
        /// Median and Typical are exposed as ready-made series next to the open, high, low and
        /// close series.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries Median { get; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        DataSeries Typical { get; }
    }
}
