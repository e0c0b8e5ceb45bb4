/*
 * Keeps the current broker's cloud watchlists in step with the server. A full load runs once the
 * cloud service and the trading account info are both ready. It fetches the watchlists and their
 * order together and sets up the order provider. It rebuilds the local dictionary and the exposed
 * collection only when they differ from what was fetched. After that, create, update and remove
 * push events from the communicator edit the dictionary and collection one by one, and version
 * checks drop stale events. The dictionary and the collection hold the same model instances, and
 * each change to membership or order reassigns sort order and raises OrderChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	[Export(InstanceKind.Instance, typeof (ICloudWatchlistRepository))]
	public class CloudWatchlistRepository : ReadyStatusProviderBase, ICloudWatchlistRepository
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CloudWatchlistRepository));

		/// <summary>
		/// Keyed by cloud key. Incoming events look models up here and sort order is computed over
		/// it. It holds the same DynamicWatchlistModel instances that _watchlists exposes.
		/// </summary>
		private readonly IDictionary<string, DynamicWatchlistModel> _watchlistDictionary;
		private readonly ICIdCommunicator _cIdCommunicator;
		private readonly ICloudWatchlistService _cloudWatchlistService;
		private readonly ICloudWatchlistOrderProvider _orderProvider;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		private readonly IWatchlistBinaryToDomainTranslator _watchlistBinaryToDomainTranslator;
		private readonly IRepositoryItemsCollection<IDynamicWatchlistModel> _watchlists;
		private readonly ICloudWatchlistsEqualer _watchlistsEqualer;

		public CloudWatchlistRepository(ICIdCommunicator cIdCommunicator, ICloudWatchlistService cloudWatchlistService,
			IWatchlistBinaryToDomainTranslator watchlistBinaryToDomainTranslator,
			ICloudWatchlistOrderProvider orderProvider, ICloudWatchlistsEqualer watchlistsEqualer,
			IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory,
			ITradingAccountInfoRepository tradingAccountInfoRepository) : base(ThreadKind.System)
		{
			_cIdCommunicator = cIdCommunicator;
			_cloudWatchlistService = cloudWatchlistService;
			_watchlistBinaryToDomainTranslator = watchlistBinaryToDomainTranslator;
			_orderProvider = orderProvider;
			_watchlistsEqualer = watchlistsEqualer;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_watchlistDictionary = new Dictionary<string, DynamicWatchlistModel>();
			_watchlists = repositoryItemsCollectionFactory.Create<IDynamicWatchlistModel>();

			// Push callbacks are registered before any data is loaded, so until the dictionary is
			// filled, update and remove events find no key and are ignored.
			_cIdCommunicator.RegisterCallback<ProtoHubCloudCreateEvent>(OnCreateEventRaised);
			_cIdCommunicator.RegisterCallback<ProtoHubCloudUpdateEvent>(OnUpdateEventRaised);
			_cIdCommunicator.RegisterCallback<ProtoHubCloudRemoveEvent>(OnRemoveEventRaised);

			_orderProvider.Updated += OnWatchlistOrderUpdated;

			// Called once directly so the current readiness is checked now, and again on every
			// readiness change of either dependency below.
			UpdateWatchlists();

			_cloudWatchlistService.IsReadyChanged += UpdateWatchlists;
			_tradingAccountInfoRepository.IsReadyChanged += UpdateWatchlists;
		}

		/// <summary>
		/// Raised after each sort-order recompute: on a full rebuild, on a create and on a remove.
		/// </summary>
		public event Action OrderChanged;

		/// <summary>
		/// Raised only after an in-place update of an existing model; creates and removes change
		/// the membership of Watchlists instead.
		/// </summary>
		public event Action<IDynamicWatchlistModel> Updated;

		public IRepositoryItems<IDynamicWatchlistModel> Watchlists => _watchlists;

		private void OnWatchlistOrderUpdated()
		{
			ArrangeWatchLists();
		}

		private void OnRemoveEventRaised(ProtoHubCloudRemoveEvent removeEvent, string cmdId)
		{
			if (removeEvent.Type == ProtoHubCloudObjectType.Watchlist)
			{
				RemoveWatchList(removeEvent);
			}
		}

		private void RemoveWatchList(ProtoHubCloudRemoveEvent removeEvent)
		{
			if (!_watchlistDictionary.ContainsKey(removeEvent.Key)) return;

			var watchlist = _watchlistDictionary[removeEvent.Key];

			// A remove older than the local copy is dropped: with local version 5, LastVersion 4
			// is ignored, and 5 or higher removes it.
			if (removeEvent.LastVersion < watchlist.Version) return;

			_watchlistDictionary.Remove(removeEvent.Key);
			// Removed by instance, the same object held in the dictionary.
			_watchlists.Remove(watchlist);
			_logger.Info($"CTXM-12963 Watchlist {watchlist.Name} with key {removeEvent.Key} was removed from cloud");

			ArrangeWatchLists();
		}

		private void OnUpdateEventRaised(ProtoHubCloudUpdateEvent updateEvent, string cmdId)
		{
			if (updateEvent.Type == ProtoHubCloudObjectType.Watchlist)
			{
				UpdateWatchList(updateEvent);
			}
		}

		private void CreateWatchList(ProtoHubCloudCreateEvent createEvent)
		{
			var cIdCloudWatchlist = _watchlistBinaryToDomainTranslator.ToDomain(createEvent.Key, createEvent.Version, createEvent.Data);
			// Data the translator cannot decode and watchlists of a broker other than the current
			// account's are dropped.
			if (cIdCloudWatchlist == null) return;
			if (!Equals(cIdCloudWatchlist.BrokerName, _tradingAccountInfoRepository.TradingAccountInfo.BrokerName)) return;

			var watchlistModel = CreateWatchListModel(cIdCloudWatchlist);
			// The new model is appended to the exposed collection without re-sorting it;
			// ArrangeWatchLists then refreshes the sort order values.
			_watchlistDictionary.Add(cIdCloudWatchlist.Key, watchlistModel);
			_watchlists.Add(watchlistModel);
			_logger.Info($"CTXM-12963 Watchlist {watchlistModel.Name} with key {cIdCloudWatchlist.Key} was created in cloud");

			ArrangeWatchLists();
		}

		private void UpdateWatchList(ProtoHubCloudUpdateEvent updateEvent)
		{
			if (!_watchlistDictionary.TryGetValue(updateEvent.Key, out var dynamicWatchlistModel)) return;
			// Only strictly newer versions apply: with local version 5, an event with version 5 is
			// skipped and 6 is accepted.
			if (updateEvent.Version <= dynamicWatchlistModel.Version) return;

			var cIdCloudWatchlist = _watchlistBinaryToDomainTranslator.ToDomain(updateEvent.Key, updateEvent.Version, updateEvent.Data);
			if (cIdCloudWatchlist == null || !Equals(cIdCloudWatchlist.BrokerName, _tradingAccountInfoRepository.TradingAccountInfo.BrokerName)) return;

			UpdateWatchList(dynamicWatchlistModel, cIdCloudWatchlist);
			_logger.Info($"CTXM-12963 Watchlist {dynamicWatchlistModel.Name} with key {cIdCloudWatchlist.Key} was updated in cloud");

			Updated?.Invoke(dynamicWatchlistModel);
		}

		/// <summary>
		/// Mutates the existing model in place, so the instance held in Watchlists and the
		/// dictionary shows the change without any membership edit. Null symbols become an empty
		/// array.
		/// </summary>
		private static void UpdateWatchList(DynamicWatchlistModel dynamicWatchlistModel, CIdCloudWatchlist cIdCloudWatchlist)
		{
			dynamicWatchlistModel.Name = cIdCloudWatchlist.Name;
			dynamicWatchlistModel.Symbols = cIdCloudWatchlist.Symbols
				?.Select(item => item.SymbolName).ToArray() ?? Array.Empty<string>();
			dynamicWatchlistModel.Version = cIdCloudWatchlist.Version;
			_logger.Info($"CTXM-12963 Watchlist {dynamicWatchlistModel.Name} has the following symbols: {string.Join(", ", dynamicWatchlistModel.Symbols)} and version {dynamicWatchlistModel.Version}");
		}

		private void OnCreateEventRaised(ProtoHubCloudCreateEvent createEvent, string cmdId)
		{
			if (createEvent.Type == ProtoHubCloudObjectType.Watchlist)
			{
				CreateWatchList(createEvent);
			}
		}

		private void UpdateWatchlists()
		{
			// Both dependencies must be ready; otherwise this repository reports not ready and
			// waits for the next IsReadyChanged.
			if (!_cloudWatchlistService.IsReady || !_tradingAccountInfoRepository.IsReady)
			{
				IsReady = false;
				_logger.Info($"Not ready, CloudWatchlistService.IsReady {_cloudWatchlistService.IsReady}," +
				             $" TradingAccountInfoRepository.IsReady {_tradingAccountInfoRepository.IsReady}," +
				             $" TradingAccountInfoRepository.TradingAccountInfo.BrokerName {_tradingAccountInfoRepository.TradingAccountInfo.BrokerName}");
				return;
			}

			// The broker name is read once and passed to both requests and to the completion
			// handler, so they all use the same value.
			var brokerName = _tradingAccountInfoRepository.TradingAccountInfo.BrokerName;

			var allWatchListsPromise = _cloudWatchlistService.GetAllWatchLists(brokerName);
			var allWatchListsOrderPromise = _cloudWatchlistService.GetAllWatchListsOrder(brokerName);

			try
			{
				// Both requests are started first and then combined; the handler runs only if the
				// combined promise succeeds.
				MultiPromise
					.CreateFrom(allWatchListsPromise, allWatchListsOrderPromise)
					.OnSuccess(result => OnWatchListsCompletelyReceived(result, brokerName));
			}
			catch (Exception ee)
			{
				_logger.Error(ee.Message);
			}
		}

		private void OnWatchListsCompletelyReceived(
			MultiPromiseResult<ServerResult> multiPromise, string brokerName)
		{
			// Each result is picked out of the combined results by its generic type.
			var watchlistOrderResult = GetMultiPromiseResult<IList<CIdCloudWatchlistOrder>>(multiPromise);
			var watchlistResult = GetMultiPromiseResult<IList<CIdCloudWatchlist>>(multiPromise);
			
			
			// The order provider is set up before the models are rebuilt, so the sort order
			// assigned during the rebuild uses the fresh order. IsReady turns true only after this
			// completes.
			_orderProvider.Setup(watchlistOrderResult.Result, watchlistResult.Result, brokerName)
				.OnCompleted(result =>
				{
					_logger.Info($"CTXM-12963 Watchlists updated for broker {brokerName}: " +
					             $"{string.Join(", ", watchlistResult.Result?.Select(item => item.Name) ?? Enumerable.Empty<string>())}");

					CreateWatchlistItemsIfDifferent(watchlistOrderResult, watchlistResult);

					IsReady = true;
				});
		}

		private void CreateWatchlistItemsIfDifferent(
			ServerResult<IList<CIdCloudWatchlistOrder>> watchlistOrderResult, ServerResult<IList<CIdCloudWatchlist>> watchlistResult)
		{
			// Skips the rebuild when the first order entry and all watchlists already match. This
			// keeps the existing instances and leaves the collection untouched.
			if (_orderProvider.AreEqualTo(watchlistOrderResult.Result?.FirstOrDefault()) &&
			    _watchlistsEqualer.AreEqualTo(_watchlists, watchlistResult.Result))
				return;

			// Order matters: sort order must be assigned to the new models before the collection
			// is filled, because the fill sorts by SortOrder.
			ClearAndFillWatchListDictionary(watchlistResult);
			ArrangeWatchLists();
			ClearAndFillWatchListRepositoryItems();
		}

		private void ClearAndFillWatchListRepositoryItems()
		{
			_watchlists.Clear();
			_watchlists.AddRange(_watchlistDictionary.Values
				.OrderBy(w => w.SortOrder)
				.ToArray());
		}

		private void ClearAndFillWatchListDictionary(ServerResult<IList<CIdCloudWatchlist>> watchlistResult)
		{
			_watchlistDictionary.Clear();
			// A null result leaves no watchlists. Unlike push creates, no broker filter is applied
			// here.
			foreach (var cIdCloudWatchlist in watchlistResult.Result ?? Enumerable.Empty<CIdCloudWatchlist>())
			{
				_watchlistDictionary.Add(cIdCloudWatchlist.Key, CreateWatchListModel(cIdCloudWatchlist));
			}
		}

		private static ServerResult<T> GetMultiPromiseResult<T>(MultiPromiseResult<ServerResult> serverAsyncResult)
			where T : class
		{
			// Single needs exactly one result of type ServerResult<T>; none or several make it
			// throw.
			return (ServerResult<T>) serverAsyncResult.Results.Single(result => result is ServerResult<T>);
		}

		private void ArrangeWatchLists()
		{
			// The provider gets all current models keyed by cloud key; OrderChanged follows so
			// listeners can read the new sort order.
			_orderProvider.FillWatchListsSortOrder(_watchlistDictionary);
			OrderChanged.Raise();
		}

		private static DynamicWatchlistModel CreateWatchListModel(CIdCloudWatchlist watchlist)
		{
			return new DynamicWatchlistModel(watchlist.Key, watchlist.Id, watchlist.Version,
				watchlist.Name, watchlist.BrokerName, watchlist.Symbols?.Select(item => item.SymbolName).ToArray() ?? Array.Empty<string>());
		}

		/// <summary>
		/// Undoes every subscription and callback registration the constructor made.
		/// </summary>
		public void Dispose()
		{
			_orderProvider.Updated -= OnWatchlistOrderUpdated;
			_cloudWatchlistService.IsReadyChanged -= UpdateWatchlists;
			_tradingAccountInfoRepository.IsReadyChanged -= UpdateWatchlists;

			_cIdCommunicator.UnregisterCallback<ProtoHubCloudCreateEvent>(OnCreateEventRaised);
			_cIdCommunicator.UnregisterCallback<ProtoHubCloudUpdateEvent>(OnUpdateEventRaised);
			_cIdCommunicator.UnregisterCallback<ProtoHubCloudRemoveEvent>(OnRemoveEventRaised);
		}
	}
}
