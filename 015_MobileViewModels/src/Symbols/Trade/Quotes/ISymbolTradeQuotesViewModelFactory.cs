using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Trade.Quotes
{
    public interface ISymbolTradeQuotesViewModelFactory
    {
        /// <summary>
        /// The quotes follow the symbol and size contexts; the caller disposes the view model.
        /// </summary>
        ISymbolTradeQuotesViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext);
    }
}
