/*
 * Declares the read-only Result series that an implementation of this indicator exposes.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface SwingIndex
    {
        DataSeries Result { get; }
    }
}
