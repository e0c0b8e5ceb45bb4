/*
 * Keeps one broker's watchlist order in memory. The order is seeded from the cloud during setup
 * and kept current by pushed update events. Setup must run first: it stores the broker name and
 * passes the fetched orders to the cleaner. It then either adopts the first order or asks the
 * cloud service to create one, using the first fetched order's keys or else the watchlist keys. A
 * pushed order event replaces the held order only when it is newer, has the same key and belongs
 * to the same broker, and then Updated is raised. The constructor registers the event callback and
 * Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.Connection.CId.Translators;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist;

[Export(typeof(ICloudWatchlistOrderProvider))]
public class CloudWatchlistOrderProvider : ICloudWatchlistOrderProvider, IDisposable
{
    /// <summary>
    /// The broker name fills the placeholder to give the order's object key, so broker "abc" gives
    /// "WATCHLIST_ORDER_abc".
    /// </summary>
    private const string WatchlistOrderKeyTemplate = "WATCHLIST_ORDER_{0}";
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CloudWatchlistOrderProvider");
    private readonly ICIdCommunicator _cIdMainConnectionManager;
    private readonly ICloudWatchlistOrderCleaner _watchlistOrderCleaner;
    private readonly ICloudWatchlistService _cloudWatchlistService;
    private readonly IWatchlistOrderBinaryToDomainTranslator _binaryToDomainTranslator;
    /// <summary>
    /// Set by Setup; while it is null, pushed order events are ignored.
    /// </summary>
    private string _immutableSimplifiedBrokerName;

    public CloudWatchlistOrderProvider(ICIdCommunicator cIdMainConnectionManager,
        ICloudWatchlistService cloudWatchlistService,
        IWatchlistOrderBinaryToDomainTranslator binaryToDomainTranslator,
        ICloudWatchlistOrderCleaner watchlistOrderCleaner)
    {
        _cIdMainConnectionManager = cIdMainConnectionManager;
        _cloudWatchlistService = cloudWatchlistService;
        _binaryToDomainTranslator = binaryToDomainTranslator;
        _watchlistOrderCleaner = watchlistOrderCleaner;
        _cIdMainConnectionManager.RegisterCallback<ProtoHubCloudUpdateEvent>(OnUpdateEventRaised);
    }

    public IPromise<PromiseResult> Setup(IList<CIdCloudWatchlistOrder> watchlistOrderList, IList<CIdCloudWatchlist> watchlists, string immutableSimplifiedBrokerName)
    {
        _immutableSimplifiedBrokerName = immutableSimplifiedBrokerName;
        
        // Read before the cleaner runs, so if Clean leaves the list empty, a new order still
        // starts from the first fetched order's keys rather than from the watchlist keys.
        var defaultOrderKeys = watchlistOrderList?.FirstOrDefault()?.ItemKeys;
        
        _watchlistOrderCleaner.Clean(watchlistOrderList, GetWatchlistOrderKey(immutableSimplifiedBrokerName));

        // With no order to adopt, one is created in the cloud and that promise becomes Setup's
        // result.
        if (watchlistOrderList.IsNullOrEmpty())
        {
            var watchlistKeys = watchlists?.Select(list => list.Key);

            return CreateNewWatchlistOrder(
                defaultOrderKeys ??
                watchlistKeys, immutableSimplifiedBrokerName);
        }

        // Only the first fetched order is held; any others are left unused here.
        WatchlistOrder = watchlistOrderList.First();

        return Promise.WithResult(PromiseResult.Success);
    }

    public CIdCloudWatchlistOrder WatchlistOrder { get; private set; }

    public event Action Updated;

    public void FillWatchListsSortOrder(IDictionary<string, DynamicWatchlistModel> watchlistModels)
    {
        // Until an order is held, the models' SortOrder values are left as they are.
        if (WatchlistOrder == null) return;

        var updatedWatchlistKeys = new HashSet<string>();
        var sortOrder = 1;

        // For example, order keys [B, X, A] with models {A, B, C} give B=1 and A=2, with X skipped
        // because it has no model; C then gets 3 in the loop below, following dictionary
        // enumeration order.
        foreach (var key in WatchlistOrder.ItemKeys)
        {
            if (watchlistModels.ContainsKey(key))
            {
                watchlistModels[key].SortOrder = sortOrder++;
                updatedWatchlistKeys.Add(key);
            }
        }

        foreach (var key in watchlistModels.Keys)
        {
            if (!updatedWatchlistKeys.Contains(key))
                watchlistModels[key].SortOrder = sortOrder++;
        }
    }

    public bool AreEqualTo(CIdCloudWatchlistOrder cIdCloudWatchlistOrder)
    {
        return Equals(WatchlistOrder, cIdCloudWatchlistOrder);
    }

    private void OnUpdateEventRaised(ProtoHubCloudUpdateEvent updateEvent, string cmdId)
    {
        if (updateEvent.Type == ProtoHubCloudObjectType.ProtoHubCloudOrder)
            ProcessUpdateWatchListOrderEvent(updateEvent);
    }

    private void ProcessUpdateWatchListOrderEvent(ProtoHubCloudUpdateEvent cloudEvent)
    {
        // Drops stale or repeated versions and events for other order keys; an order must already
        // be held, so events that arrive before setup has one are lost.
        if (WatchlistOrder == null || WatchlistOrder.Version >= cloudEvent.Version || !Equals(WatchlistOrder.Key, cloudEvent.Key))
            return;

        if(_immutableSimplifiedBrokerName == null)
            return;

        var newWatchlistOrder = _binaryToDomainTranslator.ToDomain(cloudEvent.Key, cloudEvent.Version, cloudEvent.Data, _immutableSimplifiedBrokerName);

        // The translated order is checked again so that an order belonging to another broker never
        // replaces the held one.
        if (!Equals(newWatchlistOrder.BrokerName, _immutableSimplifiedBrokerName))
            return;

        WatchlistOrder = newWatchlistOrder;
        
        Updated.Raise();
    }

    private IPromise<PromiseResult> CreateNewWatchlistOrder(IEnumerable<string> watchlists, string immutableSimplifiedBrokerName)
    {
        // Cleared so that, while creation is pending, sort filling does nothing and update events
        // are ignored.
        WatchlistOrder = null;
        var cloudWatchListOrder = CreateCloudWatchlistOrder(watchlists, immutableSimplifiedBrokerName);
        
        return _cloudWatchlistService.CreateWatchListOrder(cloudWatchListOrder)
            .ConvertResult(result => GetCreateWatchlistOrderResult(result, cloudWatchListOrder));
    }

    private PromiseResult GetCreateWatchlistOrderResult(ServerResult<CIdCloudObjectVersion> result, CIdCloudWatchlistOrder cIdCloudWatchlistOrder)
    {
        if (!result.Succeed)
        {
            // A version conflict is treated as the object already existing on the server and
            // continues as success; any other error fails.
            if (result.Error.NotNull().ErrorCode != ProtoHubCloudOperationStatus.ProtoHubCloudOperationStatusVersionConflict.ToString())
                return PromiseResult.Failure;
        }

        // Without a server version the held copy gets version 0, so any later pushed event with a
        // version above 0 replaces it.
        var version = result.Succeed ? result.Result.NotNull().Version : 0;

        if (!result.Succeed)
        {
            _logger.Warn(cIdCloudWatchlistOrder.Key + " order object seems to be created on server before");
        }

        WatchlistOrder = cIdCloudWatchlistOrder.Clone(version);

        return PromiseResult.Success;
    }

    private static CIdCloudWatchlistOrder CreateCloudWatchlistOrder(IEnumerable<string> watchlists, string immutableSimplifiedBrokerName)
    {
        var watchlistOrder = new CIdCloudWatchlistOrder(GetWatchlistOrderKey(immutableSimplifiedBrokerName), immutableSimplifiedBrokerName);

        // A null key source leaves the new order with no items.
        if (watchlists != null)
            watchlistOrder.ItemKeys.AddRange(watchlists);

        return watchlistOrder;
    }

    private static string GetWatchlistOrderKey(string immutableSimplifiedBrokerName)
    {
        return string.Format(WatchlistOrderKeyTemplate, immutableSimplifiedBrokerName);
    }

    public void Dispose()
    {
        // Mirrors the constructor's registration so the communicator stops calling into this
        // instance.
        _cIdMainConnectionManager.UnregisterCallback<ProtoHubCloudUpdateEvent>(OnUpdateEventRaised);
    }
}
