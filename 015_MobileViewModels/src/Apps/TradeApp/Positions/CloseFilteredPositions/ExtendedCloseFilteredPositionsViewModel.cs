/*
 * Adds a symbol search to the close screen. The search is built over the distinct symbols of
 * AllPositions and shares the base PositionsFilter. It uses the base hooks: after each collection
 * change it passes FilteredPositions to the search so the search can update its counts, and on
 * each reset it clears the search text.
 */
using System;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.TradingQueue;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(InstanceKind.Transient, new Type[] { typeof(IExtendedCloseFilteredPositionsViewModel) })]
public class ExtendedCloseFilteredPositionsViewModel : CloseFilteredPositionsViewModel, IExtendedCloseFilteredPositionsViewModel, ICloseFilteredPositionsViewModel
{
	public ISymbolSearchViewModel? SymbolSearchViewModel { get; }

	public ExtendedCloseFilteredPositionsViewModel(IRepositoryItemsFilter<IPosition> allPositionsFilter, Func<IRepositoryItemsFilter<IPosition>, IPositionsFilter> positionsFilterFactory, IPositionRepository positionRepository, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, IClosePositionsService closePositionsService, IQuickTradeCheckToleranceSettingsService checkToleranceSettingsService, IMobileRelayCommandFactory mobileRelayCommandFactory, IDialogService dialogService, Func<IDisposableRepositoryItems<ISymbol>, IPositionsFilter, ISymbolSearchViewModel> symbolSearchViewModelFactory, INavigationService navigationService)
		: base(allPositionsFilter, positionsFilterFactory, positionRepository, filteredRepositoryItemsCollectionFactory, closePositionsService, checkToleranceSettingsService, mobileRelayCommandFactory, dialogService, navigationService)
	{
		// Symbols are taken from AllPositions, so the search offers only symbols that have
		// positions, each listed once.
		IDisposableRepositoryItems<ISymbol> symbols = AllPositions.AsSelected((IPosition position) => position.Symbol).AsDistinct();
		SymbolSearchViewModel = symbolSearchViewModelFactory(symbols, PositionsFilter);
	}

	// The null checks are needed because the base constructor runs first, and its
	// SetDefaultFilterValues calls OnReset before this constructor assigns SymbolSearchViewModel.
	protected override void OnFilteredPositionsChanged()
	{
		SymbolSearchViewModel?.UpdatePositionsCount(FilteredPositions);
	}

	protected override void OnReset()
	{
		if (SymbolSearchViewModel != null)
		{
			SymbolSearchViewModel.SymbolSearchText = null;
		}
	}

	// Disposes the search before the base, which releases the collections the symbol list was
	// derived from.
	public override void Dispose()
	{
		SymbolSearchViewModel.Dispose();
		base.Dispose();
	}
}
