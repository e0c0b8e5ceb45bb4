/*
 * Searches the cloud for watchlists that match index filters and translates the reply into a list
 * of domain watchlists.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using System.Collections.Generic;
using System.Linq;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class SearchCIdWatchlistPromise : CIdPromise<ProtoHubCloudSearchReq, ProtoHubCloudSearchRes, IList<CIdCloudWatchlist>>
	{
		private readonly IWatchlistSearchResponseToDomainTranslator _translator;

		/// <summary>
		/// Search items map one to one onto filters, Key to IndexName and Value to IndexValue. The
		/// request is built in the base-constructor call, before the translator is stored.
		/// </summary>
		public SearchCIdWatchlistPromise(ICIdCommunicator cidCommunicator,
			IWatchlistSearchResponseToDomainTranslator translator,
			ICIdCloudRequestCreator<CIdCloudWatchlist> requestCreator,
			IEnumerable<CIdCloudSearchItem> searchItems) : base(cidCommunicator,
			requestCreator.Search(searchItems.Select(item => new ProtoHubCloudFilter
			{
				IndexName = item.Key,
				IndexValue = item.Value
			})))
		{
			_translator = translator;
		}

		protected override IList<CIdCloudWatchlist> TranslateToDomain(ProtoHubCloudSearchRes response)
			=> _translator.ToDomain(response);
	}
}
