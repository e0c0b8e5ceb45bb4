/*
 * Searches the cloud for watchlist ordering records that match a set of index filters and
 * translates the reply into domain objects. The broker name is passed to the translator together
 * with the reply.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class SearchCIdWatchlistOrderPromise : CIdPromise<ProtoHubCloudSearchReq, ProtoHubCloudSearchRes, IList<CIdCloudWatchlistOrder>>
	{
		private readonly string _immutableSimplifiedBrokerName;
		private readonly IWatchlistSearchOrderResponseToDomainTranslator _translator;

		/// <summary>
		/// Each search item becomes one ProtoHubCloudFilter, with its Key as IndexName and its
		/// Value as IndexValue; for example, an item with key k and value v yields IndexName k and
		/// IndexValue v. Select is deferred, so the items are read only when Search enumerates the
		/// sequence.
		/// </summary>
		public SearchCIdWatchlistOrderPromise(ICIdCommunicator cidCommunicator,
			IWatchlistSearchOrderResponseToDomainTranslator translator,
			ICIdCloudRequestCreator<CIdCloudWatchlistOrder> requestCreator,
			IEnumerable<CIdCloudSearchItem> searchItems,
			string immutableSimplifiedBrokerName) : base(cidCommunicator,
			requestCreator.Search(searchItems.Select(item => new ProtoHubCloudFilter
			{
				IndexName = item.Key,
				IndexValue = item.Value
			})))
		{
			_translator = translator;
			_immutableSimplifiedBrokerName = immutableSimplifiedBrokerName;
		}

		protected override IList<CIdCloudWatchlistOrder> TranslateToDomain(ProtoHubCloudSearchRes response)
		{
			return _translator.ToDomain(response, _immutableSimplifiedBrokerName);
		}
	}
}
