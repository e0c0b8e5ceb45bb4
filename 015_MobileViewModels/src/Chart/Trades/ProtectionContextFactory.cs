/*
 * Container singleton that wraps a protection or a symbol in the context objects the chart uses.
 * Each method returns a new instance on every call, and the factory keeps no state.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Trades
{
	[Export(Is.Singleton, typeof (IProtectionContextFactory))]
	public class ProtectionContextFactory : IProtectionContextFactory
	{
		public IEntryPriceContextDisposable CreateEntryPriceContext(IProtection protection)
		{
			return new EntryPriceContextDisposable(protection);
		}

		public ITradeSideContext CreateTradeSideContext(IProtection protection)
		{
			return new TradeSideContext(protection);
		}

		public ISymbolContext CreateSymbolContext(ISymbol symbolModel)
		{
			return new SymbolContext(symbolModel);
		}
	}
}
