/*
 * Creates stop loss or LanmeTor protection objects for a given position.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Protection
{
    public interface IPositionProtectionFactory
    {
        IPositionProtection CreateStopLossProtection(IPosition position);

        IPositionProtection CreateLanmeTorProtection(IPosition position);
    }
}
