/*
 * Declares a get-only DataSeries Result that carries this filter's computed values.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface VerticalHorizontalFilter
    {
        DataSeries Result { get; }
    }
}
