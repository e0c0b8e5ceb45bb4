/*
 * Tracks whether one symbol is in the current watchlist and lets the user toggle it. The
 * constructor reads the current watchlist once as a dynamic model, listens for its symbol changes,
 * and recomputes IsIncluded from its Symbols array. The toggle command removes or adds the symbol
 * on that captured model, tracking an analytic event when adding. When the current watchlist is
 * not dynamic, the toggle instead waits for the popular-markets repository, asks the duplicate
 * service for a copy that includes this symbol, and makes the copy current. Dispose removes the
 * listener, cancels any pending wait and disposes the field and the command.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Extensions;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Apps.TradeApp;

public sealed class IncludableSymbolViewModel : ViewModel, IIncludableSymbolViewModel, ISymbolsChangedEventListener
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(IncludableSymbolViewModel));

	private readonly IAnalyticService _analyticService;
	private readonly string _assetClassName;
	private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
	private readonly IDuplicateWatchlistService _duplicateWatchlistService;
	private readonly IDynamicWatchlistModel _dynamicWatchlistModel;
	private readonly IThreadSafeField<bool> _isIncludedIntoWatchlist;
	private readonly IPopularMarketsWatchlistRepository _popularMarketsWatchlistRepository;
	private readonly IPrivateCancellationToken _privateCancellationToken;
	private readonly string _symbolName;
	private readonly IWatchlistManagerService _watchlistManagerService;

	public IncludableSymbolViewModel(
		string symbolName,
		string assetClassName,
		ICurrentWatchlistRepository currentWatchlistRepository,
		IWatchlistManagerService watchlistManagerService,
		IDuplicateWatchlistService duplicateWatchlistService,
		IPopularMarketsWatchlistRepository popularMarketsWatchlistRepository,
		IAnalyticService analyticService,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory)
	{
		_watchlistManagerService = watchlistManagerService;
		_duplicateWatchlistService = duplicateWatchlistService;
		_analyticService = analyticService;
		_popularMarketsWatchlistRepository = popularMarketsWatchlistRepository;
		_symbolName = symbolName;
		_assetClassName = assetClassName;
		_currentWatchlistRepository = currentWatchlistRepository;

		_isIncludedIntoWatchlist = ThreadSafeFields.CreateMutable<bool>(this);
		// Read only here, so a later change of the repository's Current is not picked up by this
		// instance. It stays null when the current watchlist is not dynamic.
		_dynamicWatchlistModel = _currentWatchlistRepository.Current as IDynamicWatchlistModel;
		_dynamicWatchlistModel?.SymbolsChangedEvent.AddListener(this, autoRemove: true);

		ToggleIsIncludedCommand = new AsyncMobileRelayCommand(ToggleIsIncludedIntoWatchlist);

		_privateCancellationToken = privateCancellationTokenFactory.Create();
		// Sets the starting state. With no dynamic watchlist this is false.
		UpdateIsSelected();
	}

	public bool IsIncluded
	{
		get => _isIncludedIntoWatchlist.Get();
		private set => _isIncludedIntoWatchlist.Set(value, nameof(IsIncluded));
	}

	public IAsyncMobileCommand ToggleIsIncludedCommand { get; }

	void ISymbolsChangedEventListener.OnSymbolsChanged(string watchlistName)
	{
		UpdateIsSelected();
	}

	private void UpdateIsSelected()
	{
		// False when the model is null, otherwise a LINQ Contains over the Symbols array. For
		// example, with Symbols ["EURUSD", "GBPUSD"] and symbol "GBPUSD" this gives true.
		IsIncluded = _dynamicWatchlistModel is { Symbols: var symbols } && symbols.Contains(_symbolName);
	}

	private async Task ToggleIsIncludedIntoWatchlist()
	{
		// A watchlist that is not dynamic cannot be edited in place, so the toggle offers a copy
		// instead.
		if (_dynamicWatchlistModel == null)
		{
			await TryDuplicateWatchlist();
		}
		else if (IsIncluded)
		{
			_watchlistManagerService.RemoveSymbolFromWatchlist(_dynamicWatchlistModel, _symbolName);
		}
		else
		{
			_watchlistManagerService.AddSymbolToWatchlist(_dynamicWatchlistModel, _symbolName);
			// The count sent is the Symbols length read here plus one, so a watchlist with 4
			// symbols at this point reports 5.
			var watchlistSymbolAddedAnalyticEvent = new WatchlistSymbolAddedAnalyticEvent(
				"findSymbolScreen",
				_dynamicWatchlistModel.Symbols.Length + 1,
				_assetClassName,
				_symbolName,
				_dynamicWatchlistModel.Symbols
			);
			_analyticService.Track(watchlistSymbolAddedAnalyticEvent);
		}
	}

	private async Task TryDuplicateWatchlist()
	{
		try
		{
			// Dispose cancels this token, and the method then returns without showing the dialog.
			await _popularMarketsWatchlistRepository.ReadyAsync(_privateCancellationToken.PublicToken);
		} catch (OperationCanceledException)
		{
			return;
		}

		var watchlistModelToDuplicate = _popularMarketsWatchlistRepository.WatchlistModel;

		// The shown duplicate service returns null when the user dismisses the dialog, when the
		// manager or account info is not ready, or when creation fails. In each of those cases the
		// current watchlist is left as it was.
		var duplicatedWatchlistModel = await _duplicateWatchlistService.DuplicateAsync(watchlistModelToDuplicate, _symbolName);

		if (duplicatedWatchlistModel == null)
		{
			return;
		}
		
		_logger.Info($"TryDuplicateWatchlist. Setting current watchlist to {duplicatedWatchlistModel}");
		// Switches the app's current watchlist to the copy. This instance keeps the null model it
		// captured in its constructor.
		_currentWatchlistRepository.Current = duplicatedWatchlistModel;
	}

	public override void Dispose()
	{
		_dynamicWatchlistModel?.SymbolsChangedEvent.RemoveListener(this);
		
		// Cancels the token first, so a ReadyAsync still waiting ends through the
		// OperationCanceledException path.
		_privateCancellationToken.Cancel();
		_isIncludedIntoWatchlist.Dispose();
		ToggleIsIncludedCommand.Dispose();
		base.Dispose();
	}
}
