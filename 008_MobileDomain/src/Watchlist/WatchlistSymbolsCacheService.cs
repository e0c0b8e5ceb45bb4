/*
 * Keeps an in-memory cache of watchlist symbol mementos for the current trader account, inside the
 * persisted root memento tree keyed by broker name and then by environment. On each account change
 * it picks or creates that account's branch, rebuilds an id-to-memento dictionary from the
 * branch's symbol list and exposes that list as Items. Every Update method and GetMemento go
 * through GetOrCreateMemento. It returns the cached memento, or builds one from the symbol's
 * current values and adds it to both the dictionary and the list. Save hands the whole root
 * memento to the persistence service.
 */
using System.Collections.Immutable;
using System.Collections.ObjectModel;

using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

using Mobile.Domain.Persistence;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.User;

namespace Mobile.Domain.Watchlist;

/// <summary>
/// Exported as a singleton under both interfaces, so callers of either interface share the same
/// dictionary and list.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IWatchlistSymbolsCacheService), typeof(IWatchlistSymbolsCacheRepository))]
public class WatchlistSymbolsCacheService : IWatchlistSymbolsCacheService, IWatchlistSymbolsCacheRepository, IDisposable
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistSymbolsCacheService));

	private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

	private readonly IPersistenceService _persistenceService;

	/// <summary>
	/// Index over _environmentMemento.Symbols by SymbolId; the rebuild and Clear reset it together
	/// with the list so the two hold the same mementos.
	/// </summary>
	private readonly Dictionary<long, WatchlistSymbolMemento> _symbolIdToMementoMap;

	private readonly WatchlistSymbolsRootMemento _watchlistSymbolsRootMemento;

	/// <summary>
	/// Null until an account is first present, and it keeps the last branch when the account later
	/// becomes null.
	/// </summary>
	private WatchlistSymbolsPerEnvironmentMemento? _environmentMemento;

	public IEnumerable<WatchlistSymbolMemento> Items { get; private set; } = Array.Empty<WatchlistSymbolMemento>();

	public WatchlistSymbolsCacheService(WatchlistSymbolsRootMemento watchlistSymbolsRootMemento, IPersistenceService persistenceService, ICurrentTraderAccountProvider currentTraderAccountProvider)
	{
		_watchlistSymbolsRootMemento = watchlistSymbolsRootMemento;
		_persistenceService = persistenceService;
		_currentTraderAccountProvider = currentTraderAccountProvider;
		_symbolIdToMementoMap = new Dictionary<long, WatchlistSymbolMemento>();

		// Running the handler once after subscribing loads the branch for an account that is
		// already set at construction; Dispose removes this subscription.
		_currentTraderAccountProvider.CurrentTraderAccountChanged += OnCurrentTraderAccountChanged;
		OnCurrentTraderAccountChanged();
	}

	public void Clear()
	{
		// This empties the list inside the persisted tree, not only the cache, so the root memento
		// then holds an empty watchlist for this broker and environment.
		_environmentMemento?.Symbols.Clear();
		_symbolIdToMementoMap.Clear();
	}

	public WatchlistSymbolMemento GetMemento(ISymbol symbol)
	{
		// No state or daily change is passed, so a memento created here gets SymbolState.Unknown
		// and zero daily changes; an existing memento is returned as it is.
		return GetOrCreateMemento(symbol.Id, symbol.Name, symbol.DigitsInfo, symbol.Ask, symbol.Bid, symbol.High, symbol.Low, symbol.Open, symbol.BidDirection, symbol.AskDirection);
	}

	public void UpdateBid(IWatchlistSymbolItem watchlistSymbolItem, decimal bid)
	{
		// If the item has no memento yet, one is first created from the item's own current values,
		// and then the bid is overwritten.
		var memento = GetMemento(watchlistSymbolItem);
		memento.Bid = bid;
	}

	public void UpdateBidDirection(IWatchlistSymbolItem watchlistSymbolItem, TrendDirection bidDirection)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.BidDirection = bidDirection;
	}

	public void UpdateAsk(IWatchlistSymbolItem watchlistSymbolItem, decimal ask)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.Ask = ask;
	}

	public void UpdateAskDirection(IWatchlistSymbolItem watchlistSymbolItem, TrendDirection askDirection)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.AskDirection = askDirection;
	}

	public void UpdateHigh(IWatchlistSymbolItem watchlistSymbolItem, decimal high)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.High = high;
	}

	public void UpdateLow(IWatchlistSymbolItem watchlistSymbolItem, decimal low)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.Low = low;
	}

	public void UpdateOpen(IWatchlistSymbolItem watchlistSymbolItem, decimal? open)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.Open = open;
	}

	public void UpdateSortOrder(IWatchlistSymbolItem watchlistSymbolItem, int sortOrder)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.SortOrder = sortOrder;
	}

	public void UpdateDailyChange(IWatchlistSymbolItem watchlistSymbolItem, decimal priceDeviationInPips, decimal priceDeviationInPercentage)
	{
		var memento = GetMemento(watchlistSymbolItem);

		memento.DailyChangeInPips = priceDeviationInPips;
		memento.DailyChangeInPercentage = priceDeviationInPercentage;
	}

	public void UpdateSymbolStatus(IWatchlistSymbolItem watchlistSymbolItem, SymbolState symbolState)
	{
		var memento = GetMemento(watchlistSymbolItem);
		memento.SymbolState = symbolState;
	}

	public void Save()
	{
		_persistenceService.SaveMementoAsync<WatchlistSymbolsRootMemento>();
	}

	private void OnCurrentTraderAccountChanged()
	{
		// With no account there is no branch to pick, so the previous _environmentMemento and
		// Items stay in place.
		if (_currentTraderAccountProvider.CurrentTraderAccount == null)
		{
			return;
		}

		// Missing broker and environment entries are added to the root memento, so the indexer
		// lookups below find an entry and the new branch is saved with the tree.
		if (!_watchlistSymbolsRootMemento.SymbolsPerBroker.ContainsKey(_currentTraderAccountProvider.CurrentTraderAccount.BrokerName))
		{
			_watchlistSymbolsRootMemento.SymbolsPerBroker.Add(_currentTraderAccountProvider.CurrentTraderAccount.BrokerName, new WatchlistSymbolsPerBrokerMemento());
		}

		if (!_watchlistSymbolsRootMemento.SymbolsPerBroker[_currentTraderAccountProvider.CurrentTraderAccount.BrokerName].SymbolsPerEnvironment.ContainsKey(_currentTraderAccountProvider.CurrentTraderAccount.Environment))
		{
			_watchlistSymbolsRootMemento.SymbolsPerBroker[_currentTraderAccountProvider.CurrentTraderAccount.BrokerName].SymbolsPerEnvironment.Add(_currentTraderAccountProvider.CurrentTraderAccount.Environment, new WatchlistSymbolsPerEnvironmentMemento());
		}

		_environmentMemento = _watchlistSymbolsRootMemento.SymbolsPerBroker[_currentTraderAccountProvider.CurrentTraderAccount.BrokerName].SymbolsPerEnvironment[_currentTraderAccountProvider.CurrentTraderAccount.Environment];
		_logger.Info("Symbols in memento: " + _environmentMemento.Symbols.Select(s => s.SymbolName).JoinToString(", "));
		_symbolIdToMementoMap.Clear();
		// A duplicate SymbolId discards the whole list, not just the repeat. For ids 5, 7, 5 the
		// third TryAdd fails, and both the dictionary and the stored list end up empty.
		foreach (var memento in _environmentMemento.Symbols)
		{
			if (!_symbolIdToMementoMap.TryAdd(memento.SymbolId, memento))
			{
				_symbolIdToMementoMap.Clear();
				_environmentMemento.Symbols.Clear();
				break;
			}
		}

		// Wraps the live list, so later additions and Clear show through Items without reassigning
		// it.
		Items = new ReadOnlyCollection<WatchlistSymbolMemento>(_environmentMemento.Symbols);
	}

	private WatchlistSymbolMemento GetMemento(IWatchlistSymbolItem watchlistSymbolItem)
	{
		// Unlike the ISymbol overload, this one carries state and daily change; a null
		// DailyChange.Value gives null for both, which becomes zero on creation.
		return GetOrCreateMemento(watchlistSymbolItem.Id, watchlistSymbolItem.Name, watchlistSymbolItem.DigitsInfo, watchlistSymbolItem.Ask, watchlistSymbolItem.Bid, watchlistSymbolItem.High, watchlistSymbolItem.Low, watchlistSymbolItem.Open, watchlistSymbolItem.BidDirection, watchlistSymbolItem.AskDirection, watchlistSymbolItem.SymbolState, watchlistSymbolItem.DailyChange.Value?.PriceDeviationInPips, watchlistSymbolItem.DailyChange.Value?.PriceDeviationInPercentage);
	}

	private WatchlistSymbolMemento CreateAndAddSymbolMemento(
		long id,
		string symbolName,
		DigitsInfo digitsInfo,
		Quote? ask,
		Quote? bid,
		Quote? high,
		Quote? low,
		decimal? open,
		TrendDirection? bidDirection,
		TrendDirection? askDirection,
		SymbolState symbolState,
		decimal? dailyChangeInPips,
		decimal? dailyChangeInPercentage)
	{
		var watchlistSymbolMemento = new WatchlistSymbolMemento(symbolName, digitsInfo.Digits, digitsInfo.PipPosition, ask, bid, high, low, open, id)
		{
			BidDirection = bidDirection,
			AskDirection = askDirection,
			SymbolState = symbolState,
			DailyChangeInPips = dailyChangeInPips ?? default,
			DailyChangeInPercentage = dailyChangeInPercentage ?? default
		};

		_symbolIdToMementoMap[id] = watchlistSymbolMemento;
		// Without a current environment the memento is cached by id only, so it is neither in
		// Items nor in the saved tree.
		_environmentMemento?.Symbols.Add(watchlistSymbolMemento);

		return watchlistSymbolMemento;
	}

	private WatchlistSymbolMemento GetOrCreateMemento(
		long id,
		string symbolName,
		DigitsInfo digitsInfo,
		Quote? ask,
		Quote? bid,
		Quote? high,
		Quote? low,
		decimal? open,
		TrendDirection? bidDirection,
		TrendDirection? askDirection,
		SymbolState symbolState = SymbolState.Unknown,
		decimal? dailyChangeInPips = null,
		decimal? dailyChangeInPercentage = null)
	{
		// Lookup is by id only: on a hit all other arguments are ignored, and field changes come
		// from the Update methods.
		if (_symbolIdToMementoMap.TryGetValue(id, out var memento))
		{
			return memento;
		}

		return CreateAndAddSymbolMemento(id, symbolName, digitsInfo, ask, bid, high, low, open, bidDirection, askDirection, symbolState, dailyChangeInPips, dailyChangeInPercentage);
	}

	public void Dispose()
	{
		// Detaching the handler stops the provider's event from referencing and calling this
		// service.
		_currentTraderAccountProvider.CurrentTraderAccountChanged -= OnCurrentTraderAccountChanged;
	}
}
