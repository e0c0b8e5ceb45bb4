/*
 * Declares two boolean checks of an order, one against a stop loss and one against a nullable
 * LanmeTor protection.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Server.Trading.Protection;

public interface ICompareProtectionService
{
    bool IsStopLossEqual(IStopLoss stopLoss, IOrder order);
    bool IsLanmeTorEqual(LanmeTorProtection? lanmeTor, IOrder order);
}
