/*
 * Builds the quick-trade main card from one size context, created for the symbol and the
 * quick-trade panel's size group. That context is handed to both the header and the trade view
 * model, so they show and use the same size. A persistence service is attached to the size context
 * and kept only so it can be disposed with the card. Activate and Deactivate pass through to both
 * children in mirrored order.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;

/// <summary>The "Main" card of Symbol Overview when quick trading is on: the header and the quick-trade buttons, sharing
/// one size context of the quick-trade panel's size group (persisted per symbol).</summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewQuickTradeMainCardViewModel))]
public class SymbolOverviewQuickTradeMainCardViewModel : ViewModel, ISymbolOverviewQuickTradeMainCardViewModel {
	private readonly ISizePersistenceService _sizePersistenceService;

	public SymbolOverviewQuickTradeMainCardViewModel(
		ISymbolContext symbolContext,
		FavoriteButtonStatus favoriteButtonStatus,
		StatusButtonStatus statusButtonStatus,
		string methodName,
		ISymbolQuickTradeViewModelFactory symbolQuickTradeViewModelFactory,
		ISizeContextFactory sizeContextFactory,
		ISizePersistenceServiceFactory sizePersistenceServiceFactory,
		ISymbolTradeHeaderViewModelFactory symbolTradeHeaderViewModelFactory) {
		// The symbol is read once here, so the size context is made for the symbol the context
		// holds at construction.
		var sizeContext = sizeContextFactory.Create(symbolContext.Value, DefaultOrderSizeGroup.QuickTradePanel);
		_sizePersistenceService = sizePersistenceServiceFactory.Create(sizeContext, symbolContext);
		SymbolTradeHeaderViewModel = symbolTradeHeaderViewModelFactory.Create(symbolContext, sizeContext, favoriteButtonStatus, statusButtonStatus);
		TradeViewModel = symbolQuickTradeViewModelFactory.Create(symbolContext, sizeContext, methodName);
	}

	public ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }

	public ISymbolQuickTradeViewModel TradeViewModel { get; }

	/// <summary>The buttons follow the quotes only while the card is shown.</summary>
	public void Activate() {
		SymbolTradeHeaderViewModel.Activate();
		TradeViewModel.Activate();
	}

	public void Deactivate() {
		// Deactivation runs in reverse of activation, with the trade view model first.
		TradeViewModel.Deactivate();
		SymbolTradeHeaderViewModel.Deactivate();
	}

	public override void Dispose() {
		TradeViewModel.Dispose();
		SymbolTradeHeaderViewModel.Dispose();
		// Disposed after the two view models that share its size context.
		_sizePersistenceService.Dispose();

		base.Dispose();
	}
}
