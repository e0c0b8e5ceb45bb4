/*
 * Grows or shrinks a depth item collection to a requested length, on the main thread only. Missing
 * rows are appended from the item factory for the given symbol. Extra rows are cut from the end
 * and disposed once removed. A length of zero disposes and clears everything.
 */
using Core.Container;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Symbols;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth.Services
{
	[Export(InstanceKind.Singleton, typeof(IMarketDepthCollectionSizeAdjustService))]
	public class MarketDepthCollectionSizeAdjustService : IMarketDepthCollectionSizeAdjustService
	{
		private readonly IMarketDepthItemViewModelFactory _marketDepthItemViewModelFactory;

		public MarketDepthCollectionSizeAdjustService(IMarketDepthItemViewModelFactory marketDepthItemViewModelFactory)
		{
			ThreadAssert.IsMain();

            _marketDepthItemViewModelFactory = marketDepthItemViewModelFactory;
		}

		public void AdjustCollectionCapacity(ISymbol symbol, FastObservableCollection<IMarketDepthItemViewModel> items, int desiredLength)
		{
            ThreadAssert.IsMain();
            var currentLength = items.Count;
			if (currentLength == desiredLength)
			{
				return;
			}

			// Zero is handled on its own, so the whole list is disposed and cleared in one step.
			if (desiredLength == 0)
			{
				items.DisposeAll();
				items.Clear();
				return;
			}

			if (currentLength < desiredLength)
			{
				AddMissingItems(symbol, items, desiredLength, currentLength);
			}
			else if (currentLength > desiredLength)
			{
				RemoveUnnecessaryItems(items, desiredLength, currentLength);
			}
		}

		private void AddMissingItems(ISymbol symbol, FastObservableCollection<IMarketDepthItemViewModel> items, int desiredLength, int currentLength)
		{
			var missingCount = desiredLength - currentLength;
			for (var i = 0; i < missingCount; i++)
			{
				// New rows are appended at the end, so existing rows keep their indices.
				var marketDepthItemViewModel = _marketDepthItemViewModelFactory.Create(symbol);
				items.Add(marketDepthItemViewModel);
			}
		}

		private static void RemoveUnnecessaryItems(FastObservableCollection<IMarketDepthItemViewModel> items, int desiredLength, int currentLength)
		{
			// Takes the tail beyond desiredLength: going from 10 items to 6 removes indices 6 to
			// 9. ToList copies them so that removal does not disturb the enumeration.
			var itemsToRemove = items.Skip(desiredLength).Take(currentLength - desiredLength).ToList();
			items.RemoveRange(itemsToRemove);

			// Items are disposed only after they have left the collection.
			itemsToRemove.DisposeAll();
		}
	}
}
