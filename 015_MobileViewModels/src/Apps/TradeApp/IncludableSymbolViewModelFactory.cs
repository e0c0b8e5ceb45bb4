/*
 * Builds IncludableSymbolViewModel instances. The shared services are injected once into the
 * factory, and each call adds its own symbol name and asset class name.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;

namespace Mobile.ViewModels.Apps.TradeApp;

/// <summary>
/// As a transient export, the container hands out a new factory each time one is resolved.
/// </summary>
[Export(InstanceKind.Transient, typeof(IIncludableSymbolViewModelFactory))]
public class IncludableSymbolViewModelFactory : IIncludableSymbolViewModelFactory
{
	private readonly IAnalyticService _analyticService;
	private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
	private readonly IDuplicateWatchlistService _duplicateWatchlistService;
	private readonly IPopularMarketsWatchlistRepository _popularMarketsWatchlistRepository;
	private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
	private readonly IWatchlistManagerService _watchlistManagerService;

	public IncludableSymbolViewModelFactory(
		ICurrentWatchlistRepository currentWatchlistRepository,
		IWatchlistManagerService watchlistManagerService,
		IDuplicateWatchlistService duplicateWatchlistService,
		IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository,
		IAnalyticService analyticService,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory)
	{
		_currentWatchlistRepository = currentWatchlistRepository;
		_watchlistManagerService = watchlistManagerService;
		_duplicateWatchlistService = duplicateWatchlistService;
		_popularMarketsWatchlistRepository = popularMarketsWatchlistRepository;
		_analyticService = analyticService;
		_privateCancellationTokenFactory = privateCancellationTokenFactory;
	}

	/// <summary>
	/// Each call returns a new view model that subscribes to the current watchlist's symbol
	/// changes, so the caller owns it and must dispose it, as EditWatchlistSymbolViewModel does.
	/// The names may be null: EditWatchlistSymbolViewModel passes null when it cannot find the
	/// symbol model.
	/// </summary>
	public IIncludableSymbolViewModel Create(string symbolName, string assetClassName)
	{
		return new IncludableSymbolViewModel(symbolName,
			assetClassName,
			_currentWatchlistRepository,
			_watchlistManagerService,
			_duplicateWatchlistService,
			_popularMarketsWatchlistRepository,
			_analyticService,
			_privateCancellationTokenFactory);
	}
}
