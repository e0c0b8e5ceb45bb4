/*
 * Creates a stop pending order by passing its arguments to the shared pending order base with the
 * order type fixed to Stop; the base builds and sends the request and handles acceptance.
 */
using System;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    /// <summary>
    /// Creates a pending stop order: the price goes out as the stop price, with the trigger method when given.
    /// </summary>
    public class CreateStopPendingOrderCommand : CreatePendingOrderCommandBase, ICreateStopPendingOrderCommand
    {
        /// <summary>
        /// Nothing is added after the base fields because AddToOrderRequest is not overridden, so
        /// the request carries no slippage; the trigger method is left unset when null.
        /// </summary>
        public CreateStopPendingOrderCommand(string channel, string methodName, TradeSide tradeSide, ISymbol symbol, Size size, decimal price,
            OrderTriggerMethod? stopTriggerMethod, DateTime? expirationDate, string label, string comment, ICommunicator communicator,
            IThemeProvider tradeCommandThemeProvider, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection, IAdditionalChannelProvider additionalChannelProvider)
            : base(OrderType.Stop, channel, methodName, tradeSide, symbol, size, price, expirationDate, label, comment, communicator,
                tradeCommandThemeProvider, stopTriggerMethod, stopLoss, lanmeTorProtection, additionalChannelProvider)
        {
        }
    }
}
