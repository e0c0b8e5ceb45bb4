/*
 * Turns a cloud search response into a list of watchlists, translating each result item's payload
 * and skipping those the binary translator returns as null.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Translators;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof (IWatchlistSearchResponseToDomainTranslator))]
    public class WatchlistSearchResponseToDomainTranslator : IWatchlistSearchResponseToDomainTranslator
    {
        private readonly IWatchlistBinaryToDomainTranslator _binaryToDomainTranslator;

        public WatchlistSearchResponseToDomainTranslator(IWatchlistBinaryToDomainTranslator binaryToDomainTranslator)
        {
            _binaryToDomainTranslator = binaryToDomainTranslator;
        }

        public IList<CIdCloudWatchlist> ToDomain(ProtoHubCloudSearchRes response)
        {
            var domainWatchLists = new List<CIdCloudWatchlist>();
            foreach (ProtoHubCloudObject hubCloudObject in response.ResultItem)
            {
                CIdCloudWatchlist symbolWatchListObject = _binaryToDomainTranslator.ToDomain(hubCloudObject.Key, hubCloudObject.Version, hubCloudObject.Data);
                // The check drops null or corrupted payloads, so the returned count can be lower
                // than the number of result items.
                if (symbolWatchListObject != null)
                {
                    domainWatchLists.Add(symbolWatchListObject);
                }
            }

            return domainWatchLists;
        }
    }
}
