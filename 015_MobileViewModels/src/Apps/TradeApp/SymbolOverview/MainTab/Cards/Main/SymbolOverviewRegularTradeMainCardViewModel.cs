using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Trade.RegularTrade;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;

/// <summary>Instances of this class are used in the "Main" card of Symbol Overview when regular trading is chosen.</summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewRegularTradeMainCardViewModel))]
public class SymbolOverviewRegularTradeMainCardViewModel : ViewModel, ISymbolOverviewRegularTradeMainCardViewModel {
	private readonly ISizePersistenceService _sizePersistenceService;

	/// <summary>Initializes a new instance of the <see cref="SymbolOverviewRegularTradeMainCardViewModel"/> class.</summary>
	/// <param name="symbolContext">An instance of <see cref="ISymbolContext"/> to be linked to the Symbol Overview.</param>
	/// <param name="favoriteButtonStatus">An instance of <see cref="FavoriteButtonStatus"/> for the card. </param>
	/// <param name="statusButtonStatus">An instance of <see cref="StatusButtonStatus"/> for the card. </param>
	/// <param name="symbolRegularTradeViewModelFactory">An instance of <see cref="ISymbolRegularTradeViewModel"/> factory.</param>
	/// <param name="sizeContextFactory">An instance of <see cref="ISizeContextFactory"/> factory to create orders.</param>
	/// <param name="sizePersistenceServiceFactory">An instance of <see cref="ISizePersistenceService"/> factory to manage size persistence.</param>
	/// <param name="symbolTradeHeaderViewModelFactory">An instance of <see cref="ISymbolTradeHeaderViewModelFactory"/> factory that creates Symbol Trade Header view models.</param>
	public SymbolOverviewRegularTradeMainCardViewModel(
		ISymbolContext symbolContext,
		FavoriteButtonStatus favoriteButtonStatus,
		StatusButtonStatus statusButtonStatus,
		Func<ISymbolContext, ISymbolRegularTradeViewModel> symbolRegularTradeViewModelFactory,
		ISizeContextFactory sizeContextFactory,
		ISizePersistenceServiceFactory sizePersistenceServiceFactory,
		ISymbolTradeHeaderViewModelFactory symbolTradeHeaderViewModelFactory) {
		// The size context is created once and shared by the persistence service and the header,
		// so both work on the same market-regular order size.
		var sizeContext = sizeContextFactory.Create(symbolContext.Value, DefaultOrderSizeGroup.MarketRegular);
		// This instance owns the persistence service and releases it in Dispose.
		_sizePersistenceService = sizePersistenceServiceFactory.Create(sizeContext, symbolContext);
		SymbolTradeHeaderViewModel = symbolTradeHeaderViewModelFactory.Create(symbolContext, sizeContext, favoriteButtonStatus, statusButtonStatus);
		TradeViewModel = symbolRegularTradeViewModelFactory(symbolContext);
	}

	/// <inheritdoc/>
	public ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }

	/// <inheritdoc/>
	public ISymbolRegularTradeViewModel TradeViewModel { get; }

	/// <inheritdoc/>
	public void Activate() {
		// Only the header follows Activate and Deactivate; the trade view model is created once
		// and released only in Dispose.
		SymbolTradeHeaderViewModel.Activate();
	}

	/// <inheritdoc/>
	public void Deactivate() {
		SymbolTradeHeaderViewModel.Deactivate();
	}

	/// <inheritdoc/>
	public override void Dispose() {
		// Everything created in the constructor is disposed here before the base.
		TradeViewModel.Dispose();
		SymbolTradeHeaderViewModel.Dispose();
		_sizePersistenceService.Dispose();

		base.Dispose();
	}
}
