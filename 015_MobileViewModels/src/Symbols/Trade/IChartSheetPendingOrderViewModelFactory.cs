/*
 * Declares the factory a chart sheet uses to build its pending order ticket from the sheet's own
 * contexts. The ticket and the sheet therefore read and write the same side, size, price, expiry,
 * comment, range and protection values.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Symbols.Trade.PendingOrder;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Trade
{
    public interface IChartSheetPendingOrderViewModelFactory
    {
        /// <summary>
        /// The ten arguments match the first ten parameters of SymbolPendingOrderViewModel's
        /// constructor, in the same order.
        /// </summary>
        ISymbolPendingOrderViewModel Create(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IOrderExpiryContext orderExpiryContext, ISizeContext sizeContext, IEntryPriceContext entryPriceContext, ICommentContext commentContext, IStopLimitRangeContext stopLimitRangeContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext);
    }
}
