/*
 * Four distinct values; DirectionChanged aliases Reversed and ModifiedBySmartStopOut aliases
 * ByStopOut.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public enum PositionModifiedType
    {
        VolumeIncreased,
        VolumeDecreased,
        Reversed,
        ByStopOut,
        DirectionChanged = Reversed,
        ModifiedBySmartStopOut = ByStopOut
    }
}
