/*
 * Turns a get-all cloud response into a list of watchlists. Each item goes through the binary
 * translator, and items it rejects with null are dropped, so the list can be shorter than the
 * response.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Translators;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof (IWatchlistResponseToDomainTranslator))]
    public class WatchlistResponseToDomainTranslator : IWatchlistResponseToDomainTranslator
    {
        private readonly IWatchlistBinaryToDomainTranslator _binaryToDomainTranslator;

        public WatchlistResponseToDomainTranslator(IWatchlistBinaryToDomainTranslator binaryToDomainTranslator)
        {
            _binaryToDomainTranslator = binaryToDomainTranslator;
        }

        public IList<CIdCloudWatchlist> ToDomain(ProtoHubCloudGetAllRes response)
        {
            var domainWatchLists = new List<CIdCloudWatchlist>();
            foreach (ProtoHubCloudObject hubCloudObject in response.Item)
            {
                CIdCloudWatchlist symbolWatchListObject = _binaryToDomainTranslator.ToDomain(hubCloudObject.Key,
                    hubCloudObject.Version, hubCloudObject.Data);
                // A null result means a null or corrupted payload, which the binary translator has
                // already logged.
                if (symbolWatchListObject != null)
                {
                    domainWatchLists.Add(symbolWatchListObject);
                }
            }

            return domainWatchLists;
        }
    }
}
