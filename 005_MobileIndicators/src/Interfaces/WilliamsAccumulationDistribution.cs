/*
 * Declares a read-only Result series that holds this indicator's computed values.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface WilliamsAccumulationDistribution
    {
        DataSeries Result { get; }
    }
}
