/*
 * Creates an IPendingOrderProtection for an order's stop loss or LanmeTor.
 */
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Protection
{
    public interface IPendingOrderProtectionFactory
    {
        IPendingOrderProtection CreateStopLossProtection(IOrder order);

        IPendingOrderProtection CreateLanmeTorProtection(IOrder order);
    }
}
