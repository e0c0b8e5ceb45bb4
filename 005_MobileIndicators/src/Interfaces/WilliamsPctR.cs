/*
 * Exposes this indicator's values through a get-only DataSeries named Result.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface WilliamsPctR
    {
        DataSeries Result { get; }
    }
}
