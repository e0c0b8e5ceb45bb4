/*
 * Only Up (0), Down (1) and Same (2) are distinct values. Flat, None and Unknown all equal Same.
 */
namespace Mobile.Domain.Symbols.Trend
{
    public enum TrendDirection
    {
        Up,
        Down,
        Same,
        Flat = Same,
        None = Same,
        Unknown = Same
    }
}
