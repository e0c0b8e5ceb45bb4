/*
 * Brings a symbol's observable row collection to a wanted length; the collection view model calls
 * it on each refresh, before filling the rows.
 */
using Core.Container;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Symbols;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
	public interface IMarketDepthCollectionSizeAdjustService
	{
		void AdjustCollectionCapacity(ISymbol symbol, FastObservableCollection<IMarketDepthItemViewModel> items, int desiredLength);
	}
}
