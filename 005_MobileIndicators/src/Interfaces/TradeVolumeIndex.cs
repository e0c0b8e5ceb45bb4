/*
 * Exposes this indicator's output as a DataSeries that callers can read and also replace.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface TradeVolumeIndex
    {
        DataSeries Result { get; set; }
    }
}
