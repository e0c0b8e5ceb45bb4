/*
 * Row view model for the edit-watchlist screen. It extends the shared watchlist symbol row with an
 * include/exclude toggle, which is built from the symbol model's name and asset class, and with
 * two reorder methods. Each reorder method sets the row item's SortOrder and asks the manager
 * service to move the symbol before or after a target in the current watchlist. Both return false
 * and change nothing when the service is not ready or the current watchlist is not dynamic.
 * Dispose releases the toggle view model before the base.
 */
using Core.Container;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;
using Mobile.ViewModels.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

[Export(InstanceKind.Transient, typeof(IEditWatchlistSymbolViewModel))]
public sealed class EditWatchlistSymbolViewModel : WatchlistSymbolViewModelBase, IEditWatchlistSymbolViewModel
{
	private readonly ICurrentWatchlistRepository _currentWatchlistRepository;
	private readonly IWatchlistManagerService _watchlistManagerService;

	public EditWatchlistSymbolViewModel(
		IWatchlistSymbolWrapper watchlistSymbol,
		IDailyChangeValueSourceViewModelFactory dailyChangeValueSourceViewModelFactory,
		ISymbolStateDescriptionService stateDescriptionService,
		ICurrentWatchlistRepository currentWatchlistRepository,
		IWatchlistManagerService watchlistManagerService,
		IIncludableSymbolViewModelFactory includableSymbolViewModelFactory,
		IWatchlistSymbolSpotQuotesSubscriberFactory watchlistSymbolSpotQuotesSubscriberFactory,
		ISpecialConnectionLossProvider specialConnectionLossProvider)
		: base(watchlistSymbol,
			dailyChangeValueSourceViewModelFactory,
			stateDescriptionService,
			watchlistSymbolSpotQuotesSubscriberFactory,
			specialConnectionLossProvider)
	{
		_currentWatchlistRepository = currentWatchlistRepository;
		_watchlistManagerService = watchlistManagerService;
		// TryGetSymbolModel may return null, and then both the name and the asset class name are
		// passed as null.
		var model = watchlistSymbol.WatchlistSymbolItem.TryGetSymbolModel();
		IncludableSymbolViewModel = includableSymbolViewModelFactory.Create(model?.Name, model?.AssetClass.Name);
	}

	/// <summary>
	/// Read again on every access, unlike IncludableSymbolViewModel, so a reorder always targets
	/// whichever watchlist is current at call time.
	/// </summary>
	private IDynamicWatchlistModel CurrentWatchlistModel => _currentWatchlistRepository.Current as IDynamicWatchlistModel;

	public IIncludableSymbolViewModel IncludableSymbolViewModel { get; }

	public bool TrySetSortOrderBefore(int sortOrder, string targetSymbol)
	{
		if (_watchlistManagerService.IsNotReady() || CurrentWatchlistModel == null)
		{
			return false;
		}

		// sortOrder is the drop index passed by EditWatchlistViewModel.Move. It is set on the item
		// before the move request is made.
		SymbolWrapper.WatchlistSymbolItem.SortOrder = sortOrder;
		_watchlistManagerService.MoveSymbolInWatchlistBefore(CurrentWatchlistModel, SymbolName, targetSymbol);
		return true;
	}

	public bool TrySetSortOrderAfter(int sortOrder, string targetSymbol)
	{
		if (_watchlistManagerService.IsNotReady() || CurrentWatchlistModel == null)
		{
			return false;
		}

		SymbolWrapper.WatchlistSymbolItem.SortOrder = sortOrder;
		_watchlistManagerService.MoveSymbolInWatchlistAfter(CurrentWatchlistModel, SymbolName, targetSymbol);
		return true;
	}

	public override void Dispose()
	{
		// The toggle view model is subscribed to watchlist events, so it is disposed together with
		// its row.
		IncludableSymbolViewModel.Dispose();
		base.Dispose();
	}
}
