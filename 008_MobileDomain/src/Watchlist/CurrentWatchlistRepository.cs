/*
 * Keeps the watchlist currently shown, picks it at startup and whenever its sources change, and
 * remembers the user's choice per broker. The constructor runs on the main thread. When popular
 * markets are ready it restores the broker's last saved list; otherwise it uses the cached model
 * or the popular-markets list. Later, a Reset of all watchlists and readiness changes re-run that
 * restore. Swapping Current moves the symbol and sort-order subscriptions to the new model, and
 * their events are re-raised as SymbolsChanged and SortOrderChanged.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.User;
using ObjectExtensions = Core.Tools.Extensions.ObjectExtensions;

namespace Mobile.Domain.Watchlist;

[Export(InstanceKind.Singleton, typeof(ICurrentWatchlistRepository))]
public class CurrentWatchlistRepository : ICurrentWatchlistRepository, ISymbolsChangedEventListener, IDisposable
{
    private readonly IAllWatchlistRepository _allWatchlistRepository;
    private readonly CachedWatchlistModel _cachedWatchlistModel;
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
    private readonly ILastSelectedWatchlistPersistenceService _lastSelectedWatchlistPersistenceService;
    private readonly IPopularMarketsWatchlistRepository _popularMarketsWatchlistRepository;
    private readonly IWatchlistModel _popularWatchlist;
    /// <summary>
    /// Readiness depends only on the popular-markets repository; while it is false, UpdateState
    /// returns without changing anything.
    /// </summary>
    private bool AreDependenciesReady => _popularMarketsWatchlistRepository.IsReady;

    private IWatchlistModel _current;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CurrentWatchlistRepository");

    public CurrentWatchlistRepository(IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository,
        IAllWatchlistRepository allWatchlistRepository, CachedWatchlistModel cachedWatchlistModel,
        ICurrentTraderAccountProvider currentTraderAccountProvider, ILastSelectedWatchlistPersistenceService lastSelectedWatchlistPersistenceService)
    {
        ThreadAssert.IsMain();

        _popularMarketsWatchlistRepository = popularMarketsWatchlistRepository;
        _cachedWatchlistModel = cachedWatchlistModel;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _lastSelectedWatchlistPersistenceService = lastSelectedWatchlistPersistenceService;
        _allWatchlistRepository = allWatchlistRepository;

        _popularWatchlist = _popularMarketsWatchlistRepository.WatchlistModel;

        // Before readiness, the saved key cannot be matched yet, so a default list fills Current,
        // which must never be read while null.
        if (!AreDependenciesReady)
            SetDefaultWatchlist();
        else
        {
            UpdateState();
            // Without a trader account UpdateState sets nothing, so a default list is shown instead.
            if (_current == null)
                SetDefaultWatchlist();
        }

        // These handlers stay attached until Dispose, so every list reset or readiness change
        // repeats the restore.
        _allWatchlistRepository.Items.Reset += UpdateState;
        _popularMarketsWatchlistRepository.IsReadyChanged += UpdateState;
        _currentTraderAccountProvider.CurrentTraderAccountChanged += UpdateLastSelected;
    }

    /// <summary>
    /// Goes through Current, so the main-thread assert also applies here.
    /// </summary>
    public bool CanCurrentBeEditedOrDuplicated => Current.CanBeEditedOrDuplicated;

    public event Action? CurrentChanged;

    public IWatchlistModel Current
    {
        get
        {
            ThreadAssert.IsMain();
            return ObjectExtensions.NotNull(_current);
        }
        set
        {
            ThreadAssert.IsMain();
            UpdateCurrent(value);
        }
    }

    public event Action? SortOrderChanged;
    public event Action? SymbolsChanged;

    /// <summary>
    /// Called by the current model's SymbolsChangedEvent once SubscribeCurrent has added this
    /// instance; the key is not passed on.
    /// </summary>
    void ISymbolsChangedEventListener.OnSymbolsChanged(string key)
    {
        SymbolsChanged?.Invoke();
    }

    /// <summary>
    /// Only the public setter uses the default saveToMemento of true, so automatic selections are
    /// never persisted. Assigning the same instance returns before logging, saving or raising
    /// events.
    /// </summary>
    private void UpdateCurrent(IWatchlistModel watchlist, bool saveToMemento = true)
    {
        if (_current == watchlist)
        {
            return;
        }

        _logger.Info(watchlist == null ?
            "Setting Current watchlist to null" :
            $"Setting Current watchlist to {string.Join(", ", watchlist.Symbols)}");

        // Unsubscribing reads Current, which still returns the old model because _current is
        // replaced only afterwards; it is null only on the first call from the constructor.
        if (_current != null)
        {
            UnsubscribeCurrent();
        }

        if (saveToMemento)
        {
            SaveToMemento(watchlist);
        }

        _current = watchlist;

        SubscribeCurrent();

        CurrentChanged?.Invoke();
    }

    /// <summary>
    /// Nothing is saved without a broker, or when the list belongs to another broker; an empty
    /// BrokerName matches any broker.
    /// </summary>
    private void SaveToMemento(IWatchlistModel value)
    {
        var brokerName = _currentTraderAccountProvider.CurrentOrLastTraderAccount?.BrokerName;

        if (brokerName == null)
        {
            return;
        }

        var watchlist = value.NotNull();
        if (!string.IsNullOrEmpty(watchlist.BrokerName) && watchlist.BrokerName != brokerName)
        {
            return;
        }

        var lastWatchlistKey = _lastSelectedWatchlistPersistenceService.GetKey(brokerName);
        // A new key is saved together with its name.
        if (string.IsNullOrEmpty(lastWatchlistKey) || lastWatchlistKey != watchlist.Key)
        {
            _lastSelectedWatchlistPersistenceService.SetAndSave(brokerName, watchlist.Key, watchlist.Name);
            return;
        }
        // For the same key the stored name, or failing that the repository's, is compared so that
        // a renamed list is saved again.
        var priorWatchlistName = _lastSelectedWatchlistPersistenceService.GetName(lastWatchlistKey) ??
                                _allWatchlistRepository.Items
                                    .FirstOrDefault(wl => wl.Key == lastWatchlistKey)?.Name;
        if (string.IsNullOrEmpty(priorWatchlistName) || priorWatchlistName != watchlist.Name)
        {
            _lastSelectedWatchlistPersistenceService.SetAndSave(brokerName, watchlist.Key, watchlist.Name);
        }

    }

    /// <summary>
    /// Looks up the saved key for the current or last account's broker. A missing key or a list
    /// that no longer exists falls back to popular markets.
    /// </summary>
    private void UpdateState()
    {
        if (!AreDependenciesReady)
            return;

        var brokerName = _currentTraderAccountProvider.CurrentOrLastTraderAccount?.BrokerName;
        if (brokerName == null)
            return;
        // A null or unknown key finds no list and takes the popular-markets branch below.
        var savedWatchlistKey = _lastSelectedWatchlistPersistenceService.GetKey(brokerName);
        var savedWl = _allWatchlistRepository.Items.FirstOrDefault(wl => wl.Key == savedWatchlistKey);
        if (savedWl is null)
        {
            _logger.Info($"UpdateState. Watchlist with key {savedWatchlistKey} doesn't exist. Setting Current watchlist to Popular Markets");
            SetPopularMarketWatchlist();
            return;
        }

        _logger.Info($"UpdateState. Setting Current watchlist to {savedWl.Key}");
        // Passing false keeps a restore from rewriting the saved selection it just read.
        UpdateCurrent(savedWl, false);
    }

    /// <summary>
    /// On an account change this re-saves the broker's stored key, filling a missing name from the
    /// repository; Current itself is not changed here. A broker with no saved key is skipped.
    /// </summary>
    private void UpdateLastSelected()
    {
        var brokerName = _currentTraderAccountProvider.CurrentOrLastTraderAccount?.BrokerName;

        if (brokerName == null)
        {
            return;
        }

        var lastWatchlistKey = _lastSelectedWatchlistPersistenceService.GetKey(brokerName);

        if (lastWatchlistKey == null)
        {
            return;
        }

        var lastWatchlistName = _lastSelectedWatchlistPersistenceService.GetName(lastWatchlistKey) ??
                                _allWatchlistRepository.Items
                                    .FirstOrDefault(wl => wl.Key == lastWatchlistKey)?.Name;

        _lastSelectedWatchlistPersistenceService.SetAndSave(brokerName, lastWatchlistKey, lastWatchlistName);
    }

    /// <summary>
    /// LastKey is not tied to a broker. When it is set, the cached model stands in until
    /// UpdateState can resolve the real list.
    /// </summary>
    private void SetDefaultWatchlist()
    {
        // this prevents the soft lock caused by the popular watchlist being guaranteed to exist after the integration information has been mapped, but not existing
        // before that, guaranteeing a soft lock because we cant actualize the popular watchlist without sanitizing LW
        if (string.IsNullOrEmpty(_lastSelectedWatchlistPersistenceService.LastKey))
        {
            _logger.Info("UpdateState. Last selected watchlist key is empty. Setting Current watchlist to Popular Markets");
            SetPopularMarketWatchlist();
            return;
        }
        _logger.Info($"UpdateState. Setting Current watchlist to Cached Watchlist");
        UpdateCurrent(_cachedWatchlistModel, false);
    }

    private void SetPopularMarketWatchlist()
    {
        _logger.Info($"Setting Current watchlist to Popular Markets");
        UpdateCurrent(_popularWatchlist, saveToMemento:false);
    }

    /// <summary>
    /// Must be paired with UnsubscribeCurrent on the same model, which UpdateCurrent ensures by
    /// calling them around the swap of _current.
    /// </summary>
    private void SubscribeCurrent()
    {
        Current.SymbolsChangedEvent.AddListener(this);
        Current.SortOrderChanged += OnCurrentWatchListSortOrderChanged;
    }

    private void UnsubscribeCurrent()
    {
        Current.SymbolsChangedEvent.RemoveListener(this);
        Current.SortOrderChanged -= OnCurrentWatchListSortOrderChanged;
    }

    private void OnCurrentWatchListSortOrderChanged()
    {
        SortOrderChanged?.Invoke();
    }

    /// <summary>
    /// Detaches from the current model and from all three sources registered in the constructor.
    /// </summary>
    public void Dispose()
    {
        UnsubscribeCurrent();
        _allWatchlistRepository.Items.Reset -= UpdateState;
        _popularMarketsWatchlistRepository.IsReadyChanged -= UpdateState;
        _currentTraderAccountProvider.CurrentTraderAccountChanged -= UpdateLastSelected;

    }
}
