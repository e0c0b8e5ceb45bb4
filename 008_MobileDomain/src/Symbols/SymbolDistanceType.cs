/*
 * Pips equals DistanceInPoints (0), so the two cannot be told apart. Min is 2 and Max is 3.
 */
namespace Mobile.Domain.Symbols
{
    public enum SymbolDistanceType
    {
        DistanceInPoints,
        DistanceInPercentage,
        Min = 2,
        Max = 3,
        Pips = DistanceInPoints,
    }
}
