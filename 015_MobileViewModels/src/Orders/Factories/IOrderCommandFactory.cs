/*
 * Builds trade command objects for three kinds of pending order creation (limit, stop and
 * stop-limit), for order modification and for position modification. The creation methods take a
 * methodName string along with the symbol, size, price quote, side, optional UTC expiry, comment,
 * stop loss and optional LanmeTor protection. The stop-based kinds also take an optional trigger
 * method, and stop-limit adds slippage in pips.
 */
using System;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;

namespace Mobile.ViewModels.Orders.Factories
{
    public interface IOrderCommandFactory
    {
        /// <summary>
        /// Limit orders take no trigger method, unlike the stop and stop-limit methods below.
        /// </summary>
        ICreateLimitPendingOrderCommand CreateLimitPendingOrderCommand(
            String methodName, 
            ISymbol symbol, 
            Size size, 
            Quote price,
            TradeSide tradeSide,
            DateTime? expirationInUtc,
            String comment,
            IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection);

        /// <summary>
        /// stopTriggerMethod and expirationInUtc are nullable, so callers may leave them unset.
        /// </summary>
        ICreateStopPendingOrderCommand CreateStopPendingOrderCommand(
            String methodName,
            ISymbol symbol,
            Size size,
            Quote price,
            OrderTriggerMethod? stopTriggerMethod,
            TradeSide tradeSide,
            DateTime? expirationInUtc,
            String comment,
            IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection);

        /// <summary>
        /// slippageInPips is required here, while ModifyCommand takes it as nullable and so lets a
        /// modification leave it out.
        /// </summary>
        ICreateStopLimitPendingOrderCommand CreateStopLimitPendingOrderCommand(
            String methodName,
            ISymbol symbol,
            Size size,
            Quote price,
            OrderTriggerMethod? stopTriggerMethod,
            TradeSide tradeSide,
            DateTime? expirationInUtc,
            String comment,
            IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection,
            decimal slippageInPips);


        /// <summary>
        /// Modifies an existing IOrder. No side, symbol, comment or methodName is passed in, only
        /// the fields listed here.
        /// </summary>
        IModifyOrderCommand ModifyCommand(
            IOrder order,
            Quote price,
            OrderTriggerMethod? stopTriggerMethod,
            Size size,
            DateTime? expirationInUtc,
            IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection,
            decimal? slippageInPips);

        /// <summary>
        /// Position take profit is a plain nullable decimal, not a LanmeTorProtection, and the
        /// stop loss is absolute.
        /// </summary>
        Domain.Trading.Modify.IModifyPositionCommand ModifyPositionCommand(
            IPosition position,
            AbsoluteStopLoss absoluteStopLoss,
            decimal? lanmeTorProtection);
    }
}
