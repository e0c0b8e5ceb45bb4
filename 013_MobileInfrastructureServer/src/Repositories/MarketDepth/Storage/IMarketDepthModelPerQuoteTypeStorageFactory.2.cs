using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth.Storage;

public interface IMarketDepthModelPerQuoteTypeStorageFactory
{
	/// <summary>
	/// Each created storage is tied to the given price comparer.
	/// </summary>
	IMarketDepthModelPerQuoteTypeStorage Create(IComparer<decimal> pricesComparer);
}
