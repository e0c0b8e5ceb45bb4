/*
 * Declares a read-only Result series that holds this indicator's computed values per index.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface Trix
    {
        DataSeries Result { get; }
    }
}
