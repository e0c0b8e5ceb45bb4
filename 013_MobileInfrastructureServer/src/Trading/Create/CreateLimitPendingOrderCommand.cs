/*
 * Builds a pending-order command fixed to the Limit order type. It forwards every caller argument
 * unchanged to CreatePendingOrderCommandBase, which holds all of the request and response
 * behaviour.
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
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public class CreateLimitPendingOrderCommand : CreatePendingOrderCommandBase, ICreateLimitPendingOrderCommand
    {
        /// <summary>
        /// Passes OrderType.Limit first and null for the base parameter that sits between the theme
        /// provider and the stop loss; the other arguments keep their caller order.
        /// </summary>
        public CreateLimitPendingOrderCommand(string channel, string methodName, TradeSide tradeSide, ISymbol symbol, Size size, decimal price,
            DateTime? expirationDate, string label, string comment, ICommunicator communicator, IThemeProvider tradeCommandThemeProvider, IStopLoss stopLoss,
            LanmeTorProtection? lanmeTorProtection, IAdditionalChannelProvider additionalChannelProvider)
            : base(OrderType.Limit, channel, methodName, tradeSide, symbol, size, price, expirationDate, label, comment, communicator,
                tradeCommandThemeProvider, null, stopLoss, lanmeTorProtection, additionalChannelProvider)
        {
        }

    }
}
