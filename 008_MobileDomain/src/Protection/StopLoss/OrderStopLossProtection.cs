/*
 * Presents a pending order's stop loss as a protection whose removability follows a per-symbol
 * stop-loss state. The state source is created for the order's symbol and made eager on the main
 * thread. Its invalidations are relayed as Updated so listeners re-read IsRemovable. Both commands
 * reissue the order unchanged except for the stop-loss argument, with the LanmeTor rebuilt from
 * the order.
 */
using System;
using Core.Tools.Threading;
using Mobile.LocalizedStrings;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Protection.StopLoss
{
	public class OrderStopLossProtection : PendingOrderProtectionBase, IStopLossProtection
	{
		private readonly IEagerValueSource<Mobile.Domain.Protection.StopLoss.StopLossState> _stopLossStateValueSource;

		public OrderStopLossProtection(IOrder order, ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, IOrderProtectionFactory orderProtectionFactory, Func<ISymbol, IStopLossStateValueSource> stopLossStateValueSourceFactory)
			: base(order, tradeCommandFactory, tradingCommandService, orderProtectionFactory)
		{
			// Each instance owns its state source and disposes it in Dispose.
			_stopLossStateValueSource = stopLossStateValueSourceFactory(order.Symbol).AsEager(ThreadKind.Main);
			_stopLossStateValueSource.Invalidated += OnStopLossStateValueInvalidated;
		}

		public override string Title
		{
			get
			{
				// Trailing is checked first, so a stop that is both trailing and guaranteed gets
				// the TSL title.
				return Order.IsStopLossTrailing
					? MobileStrings.TSL
					: Order.IsGuaranteedStopLoss
						? MobileStrings.GSL
						: MobileStrings.SL;
			}
		}

		public override ProtectionType ProtectionType => ProtectionType.StopLoss;

		public override decimal? ProtectionPrice => Order.StopLoss;

		/// <summary>
		/// Removal is allowed only in the FullAccess state; any other state makes the stop loss
		/// non-removable.
		/// </summary>
		public override bool IsRemovable => _stopLossStateValueSource.Value == StopLossState.FullAccess;

		public bool IsGuaranteed => Order.IsGuaranteedStopLoss;

		private void OnStopLossStateValueInvalidated()
		{
			RaiseUpdated();
		}

		protected override ITradeCommand CreateRemoveProtectionCommand()
		{
			var lanmeTor = OrderProtectionFactory.CreateLanmeTor(Order);
			// Passing null for the stop loss clears it, while the LanmeTor and all other order
			// fields stay as they are.
			return TradeCommandFactory.ModifyOrderCommand(Order, Order.EntryPrice, Order.SubmittedSize, Order.ExpireDate, Order.StopTriggerMethod, null, lanmeTor, Order.SlippageInPips);
		}

		protected override ITradeCommand CreateModifyProtectionCommand(double? newProtectionPrice)
		{
			var lanmeTor = OrderProtectionFactory.CreateLanmeTor(Order);
			// Casting the double to decimal throws OverflowException for NaN, infinity or values
			// outside decimal's range; null stays null.
			var stopLoss = OrderProtectionFactory.CreateStopLoss(newProtectionPrice is { } price ? (decimal?)price : null, Order);
			return TradeCommandFactory.ModifyOrderCommand(Order, Order.EntryPrice, Order.SubmittedSize, Order.ExpireDate, Order.StopTriggerMethod, stopLoss, lanmeTor, Order.SlippageInPips);
		}

		public override void Dispose()
		{
			_stopLossStateValueSource.Invalidated -= OnStopLossStateValueInvalidated;
			_stopLossStateValueSource.Dispose();

			// Base disposal runs last, after this class has released its own state source.
			base.Dispose();
		}
	}
}
