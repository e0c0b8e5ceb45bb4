/*
 * Builds pending-order protections from dependencies injected once and shared by every object it
 * creates. Each call returns a new protection bound to the given order. The stop-loss variant also
 * receives the per-symbol stop-loss state factory; the LanmeTor variant does not. Callers own the
 * returned object and dispose it.
 */
using System;
using Core.Container;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Protection
{
	[Export(InstanceKind.Transient, typeof(IPendingOrderProtectionFactory))]
	public class PendingOrderProtectionFactory : IPendingOrderProtectionFactory
	{
		private readonly ITradeCommandFactory _tradeCommandFactory; 
		private readonly ITradingCommandService _tradingCommandService;
		private readonly IOrderProtectionFactory _orderProtectionFactory;
		/// <summary>
		/// Each stop-loss protection calls this with its order's symbol to obtain its own state
		/// source.
		/// </summary>
		private readonly Func<ISymbol, IStopLossStateValueSource> _stopLossStateValueSourceFactory;

		public PendingOrderProtectionFactory(ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, IOrderProtectionFactory orderProtectionFactory, Func<ISymbol, IStopLossStateValueSource> stopLossStateValueSourceFactory)
		{
			_tradeCommandFactory = tradeCommandFactory;
			_tradingCommandService = tradingCommandService;
			_orderProtectionFactory = orderProtectionFactory;
			_stopLossStateValueSourceFactory = stopLossStateValueSourceFactory;
		}

		public IPendingOrderProtection CreateStopLossProtection(IOrder order)
		{
			return new OrderStopLossProtection(order, _tradeCommandFactory, _tradingCommandService, _orderProtectionFactory, _stopLossStateValueSourceFactory);
		}

		public IPendingOrderProtection CreateLanmeTorProtection(IOrder order)
		{
			// The LanmeTor protection takes no state-source factory, only the shared command and
			// protection services.
			return new OrderLanmeTorProtection(order, _tradeCommandFactory, _tradingCommandService, _orderProtectionFactory);
		}
	}
}
