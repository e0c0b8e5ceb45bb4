/*
 * Presents a pending order's LanmeTor price as a protection. Its commands reissue the order with
 * every other field taken from the order itself, and IOrderProtectionFactory rebuilds the
 * stop-loss and LanmeTor objects from the order.
 */
using Mobile.LocalizedStrings;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Protection.LanmeTor
{
	public class OrderLanmeTorProtection : PendingOrderProtectionBase
	{
		public OrderLanmeTorProtection(IOrder order, ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, IOrderProtectionFactory orderProtectionFactory)
			: base(order, tradeCommandFactory, tradingCommandService, orderProtectionFactory) { }

		public override ProtectionType ProtectionType { get; } = ProtectionType.LanmeTor;

		public override string Title => MobileStrings.TP;

		public override decimal? ProtectionPrice => Order.LanmeTor;

		protected override ITradeCommand CreateRemoveProtectionCommand()
		{
			var stopLoss = OrderProtectionFactory.CreateStopLoss(Order);
			// Entry price, submitted size, expiry, stop trigger method and slippage are resent as
			// they are. Only the LanmeTor argument becomes null.
			return TradeCommandFactory.ModifyOrderCommand(Order, Order.EntryPrice, Order.SubmittedSize, Order.ExpireDate, Order.StopTriggerMethod, stopLoss, null, Order.SlippageInPips);
		}

		protected override ITradeCommand CreateModifyProtectionCommand(double? newProtectionPrice)
		{
			// The double price is cast to decimal before the factory builds the LanmeTor from it
			// and the order. A null price passes through as null.
			var lanmeTor = OrderProtectionFactory.CreateLanmeTor(newProtectionPrice is { } price ? (decimal?)price : null, Order);
			var stopLoss = OrderProtectionFactory.CreateStopLoss(Order);
			return TradeCommandFactory.ModifyOrderCommand(Order, Order.EntryPrice, Order.SubmittedSize, Order.ExpireDate, Order.StopTriggerMethod, stopLoss, lanmeTor, Order.SlippageInPips);
		}
	}
}
