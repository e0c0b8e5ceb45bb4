/*
 * Computes an order's LanmeTor and stop-loss protection in pips; either result may be null.
 */
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Services;

public interface IOrderPipsCalculationService
{
	decimal? GetLanmeTorProtectionInPips(IOrder order);
	decimal? GetStopLossProtectionInPips(IOrder order);
}
