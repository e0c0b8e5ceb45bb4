/*
 * Adapts order requests to the domain trade command factory. Each method unwraps the Quote to its
 * Value and forwards the remaining arguments, reordered to match the domain signature. For pending
 * orders, null is passed in the slot just before the comment. The command returned is cast to the
 * narrower interface the caller expects, and nothing is validated or stored here.
 */
using System;
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;

namespace Mobile.ViewModels.Orders.Factories
{
    /// <summary>
    /// The tickets' and the chart's order commands, built by the domain's trade command factory: a quoted price is
    /// sent as its value, and pending orders carry no label.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IOrderCommandFactory))]
    public sealed class OrderCommandFactory : IOrderCommandFactory
    {
        private readonly ITradeCommandFactory _tradeCommandFactory;

        public OrderCommandFactory(ITradeCommandFactory tradeCommandFactory)
        {
            _tradeCommandFactory = tradeCommandFactory;
        }

        public ICreateLimitPendingOrderCommand CreateLimitPendingOrderCommand(String methodName, ISymbol symbol, Size size, Quote price,
            TradeSide tradeSide, DateTime? expirationInUtc, String comment, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection)
        {
            // The cast throws InvalidCastException if the domain factory returns a command that
            // does not implement this interface.
            return (ICreateLimitPendingOrderCommand)_tradeCommandFactory.CreateLimitPendingOrderCommand(methodName, symbol, size, price.Value,
                tradeSide, expirationInUtc, null, comment, stopLoss, lanmeTorProtection);
        }

        public ICreateStopPendingOrderCommand CreateStopPendingOrderCommand(String methodName, ISymbol symbol, Size size, Quote price,
            OrderTriggerMethod? stopTriggerMethod, TradeSide tradeSide, DateTime? expirationInUtc, String comment, IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection)
        {
            // The trigger method goes before the trade side, as the domain signature expects.
            return (ICreateStopPendingOrderCommand)_tradeCommandFactory.CreateStopPendingOrderCommand(methodName, symbol, size, price.Value,
                stopTriggerMethod, tradeSide, expirationInUtc, null, comment, stopLoss, lanmeTorProtection);
        }

        public ICreateStopLimitPendingOrderCommand CreateStopLimitPendingOrderCommand(String methodName, ISymbol symbol, Size size, Quote price,
            OrderTriggerMethod? stopTriggerMethod, TradeSide tradeSide, DateTime? expirationInUtc, String comment, IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection, decimal slippageInPips)
        {
            // Slippage moves from the last parameter to right after the trade side in the domain
            // call.
            return (ICreateStopLimitPendingOrderCommand)_tradeCommandFactory.CreateStopLimitPendingOrderCommand(methodName, symbol, size,
                price.Value, stopTriggerMethod, tradeSide, slippageInPips, expirationInUtc, null, comment, stopLoss, lanmeTorProtection);
        }

        public IModifyOrderCommand ModifyCommand(IOrder order, Quote price, OrderTriggerMethod? stopTriggerMethod, Size size,
            DateTime? expirationInUtc, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection, decimal? slippageInPips)
        {
            // Modify has no null slot. Size moves ahead of expiration, and the trigger method
            // moves after it.
            return _tradeCommandFactory.ModifyOrderCommand(order, price.Value, size, expirationInUtc, stopTriggerMethod, stopLoss,
                lanmeTorProtection, slippageInPips);
        }

        public Domain.Trading.Modify.IModifyPositionCommand ModifyPositionCommand(IPosition position, AbsoluteStopLoss absoluteStopLoss,
            decimal? lanmeTorProtection)
        {
            // Passed straight through; there is no Quote to unwrap here.
            return _tradeCommandFactory.ModifyPositionCommand(position, absoluteStopLoss, lanmeTorProtection);
        }
    }
}
