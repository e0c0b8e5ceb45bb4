using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Trade.QuickTrade
{
    public interface ISymbolQuickTradeViewModelFactory
    {
        /// <summary>
        /// The quick-trade buttons of a symbol, trading the size of the given context; the method
        /// name is reported with every trade. The caller owns and disposes the view model.
        /// </summary>
        ISymbolQuickTradeViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, string methodName);
    }
}
