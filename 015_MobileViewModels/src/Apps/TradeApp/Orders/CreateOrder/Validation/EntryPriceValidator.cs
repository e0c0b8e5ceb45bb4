/*
 * Checks an optional pending-order entry price. It first tests the price against the symbol's
 * rules, then tests it against the current bid and ask for the trade side and order type. When the
 * price is on the wrong side of the quote, it returns a formatted message that names that quote.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

[Export(typeof(IEntryPriceValidator))]
public class EntryPriceValidator : IEntryPriceValidator
{
    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;

    public EntryPriceValidator(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
    }

    private TradeSide TradeSide => _tradeSideContext.Value;

    private ISymbol Symbol => _symbolContext.Value;

    private Quote? Bid => _symbolContext.Value.Bid;

    private Quote? Ask => _symbolContext.Value.Ask;

    public string? ValidatePrice(decimal? price, PendingOrderType pendingOrderType)
    {
        // A price that has not been entered gives no error.
        if (price is not { } price2)
            return null;

        if (!SymbolPriceValidator.IsValidPrice(price2, Symbol))
            return MobileStrings.PleaseEnterAValidPrice;

        // The trade side and the order type are turned into one trade command; the helper decides
        // from it, the bid, the ask and the price.
        if (Mobile.ViewModels.Validation.TradeOperationHelper.IsEntryPriceValidForSpot(TradeSide.ToTradeCommand(pendingOrderType), Bid, Ask, price2))
            return null;

        // A buy order is compared with the ask and a sell order with the bid, so the message shows
        // that quote.
        if (TradeSide == TradeSide.Buy)
            return string.Format(pendingOrderType == PendingOrderType.Limit
                ? MobileStrings.OrdersWindow_TheEntryPriceForABuyLimitOrderMustBeSmallerThanTheAskPrice
                : MobileStrings.OrdersWindow_TheEntryPriceForABuyStopOrderMustBeLargerThanTheAskPrice, Ask);

        return string.Format(pendingOrderType == PendingOrderType.Limit
            ? MobileStrings.OrdersWindow_TheEntryPriceForASellLimitOrderMustBeLargerThanTheBidPrice
            : MobileStrings.OrdersWindow_TheEntryPriceForASellStopOrderMustBeSmallerThanTheBidPrice, Bid);
    }
}
