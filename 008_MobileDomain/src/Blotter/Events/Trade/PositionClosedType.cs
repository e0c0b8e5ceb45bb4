/*
 * Three distinct values; ClosedBySmartStopOut and TriggeredStopLossOrLanmeTor are aliases equal to
 * the second and third.
 */
namespace Mobile.Domain.Blotter.Events.Trade
{
    public enum PositionClosedType
    {
        ClosedByUser,
        ClosedByStopOut,
        ClosedByProtection,
        ClosedBySmartStopOut = ClosedByStopOut,
        TriggeredStopLossOrLanmeTor = ClosedByProtection
    }
}
