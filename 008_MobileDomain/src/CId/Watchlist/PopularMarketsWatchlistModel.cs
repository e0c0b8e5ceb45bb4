/*
 * Read-only built-in watchlist of popular markets whose symbols are pushed in from outside through
 * Update. Its name is a localized string read on each access. Its broker is read from the
 * last-selected-watchlist persistence service each time. It listens for culture changes from
 * construction until Dispose and answers each one by raising NameChanged.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Events;

using Mobile.Domain.Localization;
using Mobile.Domain.Watchlist;

namespace Mobile.Domain.CId.Watchlist;

public class PopularMarketsWatchlistModel : IWatchlistModel, ICurrentCultureChangedListener, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PopularMarketsWatchlistModel));

    public const string PopularMarketsKey = "POPULAR_MARKETS";

    private readonly ICurrentCultureService _currentCultureService;
    private readonly ILastSelectedWatchlistPersistenceService _lastSelectedWatchlistPersistenceService;
    private readonly Event<ISymbolsChangedEventListener> _symbolsChangedEvent = new();

    public PopularMarketsWatchlistModel(
        ICurrentCultureService currentCultureService,
        ILastSelectedWatchlistPersistenceService lastSelectedWatchlistPersistenceService)
    {
        _currentCultureService = currentCultureService;
        _lastSelectedWatchlistPersistenceService = lastSelectedWatchlistPersistenceService;
        // Empty until the first Update call.
        Symbols = Array.Empty<string>();

        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
    }

    /// <summary>
    /// Passes the freshly localized Name, not the Key as DynamicWatchlistModel does.
    /// </summary>
    public void OnCurrentCultureChanged() => NameChanged?.Invoke(Name);

    public string Key => PopularMarketsKey;

    public string Name => LocalizedStrings.MobileStrings.MarketWatch_PopularMarkets;

    public string BrokerName => _lastSelectedWatchlistPersistenceService.LastBrokerName;

    public string[] Symbols { get; private set; }

    public bool IsEditable => false;

    public bool CanBeEditedOrDuplicated => true;

    public IEvent<ISymbolsChangedEventListener> SymbolsChangedEvent => _symbolsChangedEvent;

    public event Action? SortOrderChanged;

    public event Action<string>? NameChanged;

    /// <summary>
    /// Replaces the symbols and notifies listeners on every call, without comparing against the
    /// previous list. Calling it with no arguments sets an empty array.
    /// </summary>
    public void Update(params string[] symbols)
    {
        Symbols = symbols;
        _logger.Info($"CTXM-12963 Popular markets updated with the following symbols: {string.Join(", ", Symbols)}");
        _symbolsChangedEvent.ForEachListener(l => l.OnSymbolsChanged(Key));
    }

    /// <summary>
    /// Removes the culture listener added in the constructor.
    /// </summary>
    public void Dispose()
    {
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
    }
}
