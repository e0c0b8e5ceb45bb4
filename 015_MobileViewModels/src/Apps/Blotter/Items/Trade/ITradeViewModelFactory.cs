/*
 * Creates a blotter trade view model for a symbol and trade side, also taking a method name
 * string.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface ITradeViewModelFactory
{
    IBlotterTradeViewModel Create(
        ISymbolContext symbolContext,
        TradeSide tradeSide,
        string methodName);
}
