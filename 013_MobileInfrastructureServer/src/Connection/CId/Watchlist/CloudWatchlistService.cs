/*
 * Exposes create, update, search and remove operations for cloud watchlists and their ordering
 * records. Each operation builds its own promise object over the shared communicator, starts it
 * with Begin and returns it. Watchlist operations use one request creator and order operations use
 * another; both are built once in the constructor and reused by every call. Search calls narrow
 * the query with filters that the filters provider builds from a broker name. Create and update
 * calls turn the server reply into a CIdCloudObjectVersion through the shared CRUD translator.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection.Promises;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Container;
using Mobile.Domain.Promises;
using System.Collections.Generic;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	[Export(typeof(ICloudWatchlistService))]
	public class CloudWatchlistService : ReadyStatusWrapper, ICloudWatchlistService
	{
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly ICIdCloudCrudTranslator _crudTranslator;
		private readonly ICloudWatchlistSearchFiltersProvider _searchFiltersProvider;
		private readonly ICIdCloudRequestCreator<CIdCloudWatchlistOrder> _watchlistOrderRequestCreator;
		private readonly ICIdCloudRequestCreator<CIdCloudWatchlist> _watchlistRequestCreator;
		private readonly IWatchlistSearchOrderResponseToDomainTranslator _watchlistSearchOrderResponseToDomainTranslator;
		private readonly IWatchlistSearchResponseToDomainTranslator _watchlistSearchResponseToDomainTranslator;

		public CloudWatchlistService(ICIdCommunicator cIdCommunicator,
			IWatchlistSearchOrderResponseToDomainTranslator watchlistSearchOrderResponseToDomainTranslator,
			IWatchlistSearchResponseToDomainTranslator watchlistSearchResponseToDomainTranslator,
			ICIdCloudRequestCreatorFactory<CIdCloudWatchlistOrder> watchlistOrderRequestCreatorFactory,
			ICIdCloudRequestCreatorFactory<CIdCloudWatchlist> watchlistRequestCreatorFactory,
			ICIdCloudCrudTranslator crudTranslator,
			ICloudWatchlistSearchFiltersProvider searchFiltersProvider)
			: base(cIdCommunicator)
		{
			_cIdCommunicator = cIdCommunicator;
			_watchlistSearchOrderResponseToDomainTranslator = watchlistSearchOrderResponseToDomainTranslator;
			_watchlistSearchResponseToDomainTranslator = watchlistSearchResponseToDomainTranslator;
			_crudTranslator = crudTranslator;
			_searchFiltersProvider = searchFiltersProvider;
			// The factories are asked only once, here, so every promise this service starts shares
			// these two creators rather than getting a fresh one per request.
			_watchlistOrderRequestCreator = watchlistOrderRequestCreatorFactory.Create();
			_watchlistRequestCreator = watchlistRequestCreatorFactory.Create();
		}

		/// <summary>
		/// The broker name is used twice: once to build the search filters, and once more through
		/// the promise so the order translator receives it along with the reply.
		/// </summary>
		public IPromise<ServerResult<IList<CIdCloudWatchlistOrder>>> GetAllWatchListsOrder(string immutableSimplifiedBrokerName)
		{
			return new SearchCIdWatchlistOrderPromise(_cIdCommunicator,
					_watchlistSearchOrderResponseToDomainTranslator,
					_watchlistOrderRequestCreator,
					_searchFiltersProvider.SearchByBrokerName(immutableSimplifiedBrokerName),
					immutableSimplifiedBrokerName)
				.Begin();
		}

		/// <summary>
		/// Unlike the order search, the watchlist translator is not given the broker name; only the
		/// filters depend on it.
		/// </summary>
		public IPromise<ServerResult<IList<CIdCloudWatchlist>>> GetAllWatchLists(string immutableSimplifiedBrokerName)
		{
			return new SearchCIdWatchlistPromise(_cIdCommunicator,
					_watchlistSearchResponseToDomainTranslator,
					_watchlistRequestCreator,
					_searchFiltersProvider.SearchByBrokerName(immutableSimplifiedBrokerName))
				.Begin();
		}

		/// <summary>
		/// Create and update resolve to the object version taken from the server reply; the caller
		/// gets an already started promise, not a finished result.
		/// </summary>
		public IPromise<ServerResult<CIdCloudObjectVersion>> CreateWatchList(CIdCloudWatchlist watchlist)
		{
			return new CreateCIdWatchlistPromise(_cIdCommunicator, _crudTranslator, _watchlistRequestCreator, watchlist).Begin();
		}

		public IPromise<ServerResult<CIdCloudObjectVersion>> CreateWatchListOrder(CIdCloudWatchlistOrder watchlistOrder)
		{
			return new CreateCIdWatchlistOrderPromise(_cIdCommunicator, _crudTranslator, _watchlistOrderRequestCreator, watchlistOrder).Begin();
		}

		public IPromise<ServerResult<CIdCloudObjectVersion>> UpdateWatchList(CIdCloudWatchlist watchlist)
		{
			return new UpdateCIdWatchlistPromise(_cIdCommunicator, _crudTranslator, _watchlistRequestCreator, watchlist).Begin();
		}

		public IPromise<ServerResult<CIdCloudObjectVersion>> UpdateWatchListOrder(CIdCloudWatchlistOrder watchlistOrder)
		{
			return new UpdateCIdWatchlistOrderPromise(_cIdCommunicator, _crudTranslator, _watchlistOrderRequestCreator, watchlistOrder).Begin();
		}

		/// <summary>
		/// Removal takes only a CIdCloudObject and yields a bare ServerResult, because the remove
		/// promises do no domain translation.
		/// </summary>
		public IPromise<ServerResult> RemoveWatchListOrder(CIdCloudObject watchlistOrder)
		{
			return new DeleteCloudWatchlistOrderPromise(_cIdCommunicator, _watchlistOrderRequestCreator, watchlistOrder).Begin();
		}

		public IPromise<ServerResult> RemoveWatchList(CIdCloudObject watchlist)
		{
			return new DeleteCloudWatchlistPromise(_cIdCommunicator, _watchlistRequestCreator, watchlist).Begin();
		}
	}
}
