/*
 * Returns an order's LanmeTor or stop-loss protection in pips. It prefers the pips value stored on
 * the order and otherwise converts the absolute price through the pips calculation service.
 */
using Core.Container;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Orders;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IOrderPipsCalculationService))]
	public class OrderPipsCalculationService : IOrderPipsCalculationService
	{
		private readonly IPipsCalculationService _pipsCalculationService;

		public OrderPipsCalculationService(IPipsCalculationService pipsCalculationService)
		{
			_pipsCalculationService = pipsCalculationService;
		}

		public decimal? GetLanmeTorProtectionInPips(IOrder order)
		{
			var absoluteLanmeTor = order.LanmeTor;
			var lanmeTorInPips = order.LanmeTorInPips;

			return GetProtection(order, lanmeTorInPips, absoluteLanmeTor);
		}

		public decimal? GetStopLossProtectionInPips(IOrder order)
		{
			var absoluteStopLoss = order.StopLoss;
			var stopLossInPips = order.StopLossInPips;

			return GetProtection(order, stopLossInPips, absoluteStopLoss);
		}

		private decimal? GetProtection(IOrder pendingOrder, decimal? protectionInPips, decimal? absoluteProtection)
		{
			// A stored pips value wins even when an absolute price is also set.
			if (protectionInPips.HasValue)
			{
				return protectionInPips;
			}

			if (absoluteProtection.HasValue)
			{
				// The absolute level is converted relative to the entry price, using the symbol's
				// pip size and whether the order is a buy.
				return _pipsCalculationService.CalculateProfitInPips(pendingOrder.TradeSide == Domain.Traders.TradeSide.Buy,
																	 pendingOrder.EntryPrice,
																	 absoluteProtection.Value,
																	 pendingOrder.Symbol.DigitsInfo.PipSize);
			}

			// When neither value is set there is no protection, so the method returns null.
			return null;
		}
	}
}
