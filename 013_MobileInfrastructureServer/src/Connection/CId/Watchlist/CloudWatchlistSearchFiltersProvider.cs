/*
 * Builds the cloud search filter for one broker: a single item that pairs the key "brokerName"
 * with the given name, produced lazily by an iterator.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	[Export(InstanceKind.Instance, typeof (ICloudWatchlistSearchFiltersProvider))]
	public class CloudWatchlistSearchFiltersProvider : ICloudWatchlistSearchFiltersProvider
	{
		private const string BrokerNameKey = "brokerName";

		public IEnumerable<CIdCloudSearchItem> SearchByBrokerName(string immutableSimplifiedBrokerName)
		{
			yield return new CIdCloudSearchItem(BrokerNameKey, immutableSimplifiedBrokerName);
		}
	}
}
