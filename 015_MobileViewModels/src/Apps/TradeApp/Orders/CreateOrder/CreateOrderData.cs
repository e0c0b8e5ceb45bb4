/*
 * Carries the settings an order screen opens with and copies them into that screen's contexts in
 * one call. The constructor stores its arguments unchanged. SetDataInContexts reads the symbol,
 * the trade side and the entry price from their contexts and does not set them, so those must
 * already hold the order's values. It then writes the expiry, the comment, the stop-limit range
 * and both protections, using the entry price to turn any price-based protection into pips.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder
{
    /// <summary>
    /// The order settings a new order screen opens with (from a signal link or from the chart).
    /// Each protection is given either in pips or as a price; a price is turned into pips against
    /// the entry price, or the market price of the side when the order has none.
    /// </summary>
    public sealed class CreateOrderData
    {
        /// <summary>
        /// Nothing is checked here. A protection may carry both pips and a price; SetPips then uses
        /// the pips and ignores the price.
        /// </summary>
        public CreateOrderData(OrderTriggerMethod? entryTriggerMethod,
                               bool isExpiryEnabled,
                               DateTime expiryDateTime,
                               string comment,
                               bool isStopLossEnabled,
                               decimal? stopLossPips,
                               decimal? stopLossPrice,
                               bool isTrailingStopLoss,
                               OrderTriggerMethod stopLossTriggerMethod,
                               bool isGuaranteedStopLoss,
                               bool isLanmeTorEnabled,
                               decimal? lanmeTorPips,
                               decimal? lanmeTorPrice,
                               decimal stopLimitRange)
        {
            EntryTriggerMethod = entryTriggerMethod;
            IsExpiryEnabled = isExpiryEnabled;
            ExpiryDateTime = expiryDateTime;
            Comment = comment;
            IsStopLossEnabled = isStopLossEnabled;
            StopLossPips = stopLossPips;
            StopLossPrice = stopLossPrice;
            IsTrailingStopLoss = isTrailingStopLoss;
            StopLossTriggerMethod = stopLossTriggerMethod;
            IsGuaranteedStopLoss = isGuaranteedStopLoss;
            IsLanmeTorEnabled = isLanmeTorEnabled;
            LanmeTorPips = lanmeTorPips;
            LanmeTorPrice = lanmeTorPrice;
            StopLimitRange = stopLimitRange;
        }

        public OrderTriggerMethod? EntryTriggerMethod { get; }
        public bool IsExpiryEnabled { get; }
        public DateTime ExpiryDateTime { get; }
        public string Comment { get; }
        public bool IsStopLossEnabled { get; }
        public decimal? StopLossPips { get; }
        public decimal? StopLossPrice { get; }
        public bool IsTrailingStopLoss { get; }
        public OrderTriggerMethod StopLossTriggerMethod { get; }
        public bool IsGuaranteedStopLoss { get; }
        public bool IsLanmeTorEnabled { get; }
        public decimal? LanmeTorPips { get; }
        public decimal? LanmeTorPrice { get; }
        public decimal StopLimitRange { get; }

        /// <summary>
        /// The only entry price value written here is the trigger method. The price itself is read
        /// from entryPriceContext, so it must be set before this call for a pending order's
        /// protections to be measured from it.
        /// </summary>
        public void SetDataInContexts(ISymbolContext symbolContext,
                                      IContext<TradeSide> tradeSideContext,
                                      IEntryPriceContext entryPriceContext,
                                      IOrderExpiryContext orderExpiryContext,
                                      ICommentContext commentContext,
                                      IStopLossContext stopLossContext,
                                      ILanmeTorContext lanmeTorContext,
                                      IStopLimitRangeContext stopLimitRangeContext)
        {
            entryPriceContext.OrderTriggerMethod = EntryTriggerMethod;

            // The date is written before the enabled flag, so the flag turns on with the new date
            // already in place.
            orderExpiryContext.ExpiryDateTime = ExpiryDateTime;
            orderExpiryContext.IsEnabled = IsExpiryEnabled;

            commentContext.Value = Comment;
            stopLimitRangeContext.Value = StopLimitRange;

            var symbol = symbolContext.Value;
            var tradeSide = tradeSideContext.Value;
            // When the order has no entry price of its own, the quote the order would execute at
            // for this side is used instead. If that is also null (no quote yet), SetPips skips
            // every price-based protection.
            var entryPrice = entryPriceContext.Value.Value ?? symbol.GetMarketOrderEntryPrice(tradeSide);

            // Trailing, trigger method and guaranteed are set first, and the distance before
            // IsEnabled, so the stop loss switches on fully configured.
            stopLossContext.IsTrailing = IsTrailingStopLoss;
            stopLossContext.TriggerMethod = StopLossTriggerMethod;
            stopLossContext.IsGuaranteed = IsGuaranteedStopLoss;
            SetPips(stopLossContext, StopLossPips, StopLossPrice, tradeSide, symbol, entryPrice);
            stopLossContext.IsEnabled = IsStopLossEnabled;

            // LanmeTor follows the same order as the stop loss: its distance first, then its
            // enabled flag.
            SetPips(lanmeTorContext, LanmeTorPips, LanmeTorPrice, tradeSide, symbol, entryPrice);
            lanmeTorContext.IsEnabled = IsLanmeTorEnabled;
        }

        private static void SetPips(IProtectionContext protectionContext, decimal? pips, decimal? price,
                                    TradeSide tradeSide, ISymbol symbol, decimal? entryPrice)
        {
            // Pips win over a price. For example, pips 20 with any price writes PipsValue = 20.
            // With pips null, a price and no entry price, nothing is written and the context keeps
            // the pips it had before.
            if (pips.HasValue)
            {
                protectionContext.PipsValue = pips.Value;
            }
            else if (price.HasValue && entryPrice.HasValue)
            {
                // The conversion is left to the context, which is given the side and the symbol's
                // digits so it can measure the price from entryPrice.
                protectionContext.SetPips(price, tradeSide, symbol.DigitsInfo, entryPrice.Value);
            }
        }
    }
}
