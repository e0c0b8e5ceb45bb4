/*
 * Builds an order's stop loss or LanmeTor, either from a nullable value or from the order alone.
 * The LanmeTor result may be null.
 */
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Protection
{
    public interface IOrderProtectionFactory
    {
        IStopLoss CreateStopLoss(decimal? stopLoss, IOrder order);

        IStopLoss CreateStopLoss(IOrder order);

        LanmeTorProtection? CreateLanmeTor(decimal? lanmeTor, IOrder order);

        LanmeTorProtection? CreateLanmeTor(IOrder order);
    }
}
