/*
 * Exposes this indicator's values through a get-only DataSeries that callers index into.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface TrueRange
    {
        DataSeries Result { get; }
    }
}
