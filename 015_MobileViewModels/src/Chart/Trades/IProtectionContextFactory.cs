/*
 * Builds the entry-price and trade-side contexts of a protection and the context of a symbol. The
 * entry-price context is returned as disposable, so whoever creates it releases it.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Trades
{
	public interface IProtectionContextFactory
	{
		IEntryPriceContextDisposable CreateEntryPriceContext(IProtection protection);
		ITradeSideContext CreateTradeSideContext(IProtection protection);
		ISymbolContext CreateSymbolContext(ISymbol symbolModel);
	}
}
