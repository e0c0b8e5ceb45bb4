/*
 * Adds the stop-limit slippage to the shared pending order request; everything else comes from the
 * base with the order type fixed to StopLimit.
 */
using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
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
    /// Creates a pending stop-limit order: a stop order that fills only within the slippage, sent in market-range
    /// points (truncated to int, as the amend request does).
    /// </summary>
    public class CreateStopLimitPendingOrderCommand : CreatePendingOrderCommandBase, ICreateStopLimitPendingOrderCommand
    {
        public CreateStopLimitPendingOrderCommand(string channel, string methodName, TradeSide tradeSide, ISymbol symbol, Size size, decimal price,
            OrderTriggerMethod? stopTriggerMethod, decimal slippageInPips, DateTime? expirationDate, string label, string comment, ICommunicator communicator,
            IThemeProvider tradeCommandThemeProvider, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection, IAdditionalChannelProvider additionalChannelProvider)
            : base(OrderType.StopLimit, channel, methodName, tradeSide, symbol, size, price, expirationDate, label, comment, communicator,
                tradeCommandThemeProvider, stopTriggerMethod, stopLoss, lanmeTorProtection, additionalChannelProvider)
        {
            SlippageInPips = slippageInPips;
        }

        /// <summary>
        /// Kept in pips as given; converting to points happens only when the request is built.
        /// </summary>
        public decimal SlippageInPips { get; }

        /// <summary>
        /// Called last from GetOrderRequest, after all base fields are set.
        /// </summary>
        protected override void AddToOrderRequest(ProtoNewOrderReq request)
        {
            // The cast cuts toward zero: a conversion giving 12.9 points sends 12, so slippage
            // below one point sends 0, as does a slippage of zero.
            request.SlippageInPoints = (int)SlippageInPips.ToMarketRangePoints(Symbol.DigitsInfo);
        }
    }
}
