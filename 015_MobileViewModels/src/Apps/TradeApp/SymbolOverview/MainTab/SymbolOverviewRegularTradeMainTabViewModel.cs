/*
 * Main tab of the symbol overview for regular trade. It matches the quick-trade tab except that
 * its main card comes from CreateForRegularTrade. The base class builds the shared cards, and this
 * class adds one main card created on the first CreateCards call. The card is exposed with change
 * notification. Activation state is stored so a card created after OnActivated still gets
 * activated. On Dispose the main card is released before the base class's resources.
 */
using System;
using Core.Container;
using Core.Tools.Performance;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.ParametersFactory;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.AlgoModel.Chart;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;

/// <summary>
/// Exported per instance, under its interface and its concrete type, so every resolved tab owns a
/// separate main card.
/// </summary>
[Export(InstanceKind.Instance, new Type[]
{
    typeof (ISymbolOverviewRegularTradeMainTabViewModel),
    typeof (SymbolOverviewRegularTradeMainTabViewModel)
})]
public class SymbolOverviewRegularTradeMainTabViewModel : SymbolOverviewMainTabViewModelBase, ISymbolOverviewRegularTradeMainTabViewModel
{
    private readonly ISymbolOverviewMainCardViewModelFactory _symbolOverviewMainCardViewModelFactory;

    // Last activation state from OnActivated or OnDeactivated. It lets CreateCards activate a card
    // that did not yet exist when the tab was activated.
    private bool _isActive;

    private ISymbolOverviewRegularTradeMainCardViewModel _symbolOverviewRegularTradeMainCardViewModel;

    public SymbolOverviewRegularTradeMainTabViewModel(
        ISymbolContext symbolContext,
        long? pluginId,
        IMainThreadDispatcher mainThreadDispatcher,
        ISymbolOverviewMainCardViewModelFactory symbolOverviewMainCardViewModelFactory,
        Func<IChartJsonContext, ISymbolContext, ISymbolOverviewChartCardViewModel> symbolOverviewChartCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewSentimentsCardViewModel> symbolOverviewSentimentsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewMarketDepthCardViewModel> symbolOverviewMarketDepthCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewNewsCardViewModel> symbolOverviewNewsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewSymbolDescriptionCardViewModel> symbolOverviewSymbolDescriptionCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewAutochartistsCardViewModel> symbolOverviewAutochartistsCardViewModelFactory,
        Func<ISymbolContext, ISymbolOverviewDetailsCardViewModel> symbolOverviewDetailsCardViewModelFactory,
        ISymbolOverviewTradeStatisticsCardViewModelFactory symbolOverviewTradeStatisticsCardViewModelFactory,
        ISymbolOverviewMarketHoursCardViewModelFactory symbolOverviewMarketHoursCardViewModelFactory,
        ISymbolOverviewLeverageCardViewModelFactory symbolOverviewLeverageCardViewModelFactory,
        ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
        Func<ISymbolContext, ICreateMarketOrderParametersFromSymbolContextFactory> createOrderParametersFactoryFactory,
        Func<ISymbolContext, ISymbolOverviewTabViewModelToolbarItemsProvider> toolbarItemsProviderFactory,
        Func<ISymbolContext, ISymbolOverviewPriceAlertCardViewModel> symbolOverviewPriceAlertCardViewModelFactory,
        IChartRepository chartRepository,
        ISymbolOverviewPluginsCardViewModelFactory symbolOverviewPluginsCardViewModelFactory)
        : base(
            symbolContext,
            pluginId,
            mainThreadDispatcher,
            symbolOverviewChartCardViewModelFactory,
            symbolOverviewSentimentsCardViewModelFactory,
            symbolOverviewMarketDepthCardViewModelFactory,
            symbolOverviewNewsCardViewModelFactory,
            symbolOverviewSymbolDescriptionCardViewModelFactory,
            symbolOverviewAutochartistsCardViewModelFactory,
            symbolOverviewDetailsCardViewModelFactory,
            symbolOverviewTradeStatisticsCardViewModelFactory,
            symbolOverviewMarketHoursCardViewModelFactory,
            symbolOverviewLeverageCardViewModelFactory,
            createOrderActionButtonViewModelFactory,
            createOrderParametersFactoryFactory,
            toolbarItemsProviderFactory,
            symbolOverviewPriceAlertCardViewModelFactory,
            chartRepository,
            symbolOverviewPluginsCardViewModelFactory)
    {
        _symbolOverviewMainCardViewModelFactory = symbolOverviewMainCardViewModelFactory;
    }

    // Null until the first CreateCards. Setting it raises PropertyChanged so views bound to the
    // tab show the card once it exists.
    public ISymbolOverviewRegularTradeMainCardViewModel SymbolOverviewMainCardViewModel
    {
        get => _symbolOverviewRegularTradeMainCardViewModel;
        private set
        {
            _symbolOverviewRegularTradeMainCardViewModel = value;

            RaisePropertyChanged(nameof(SymbolOverviewMainCardViewModel));
        }
    }

    // Before CreateCards the card is null and only the flag changes. CreateCards applies the
    // activation later.
    public override void OnActivated()
    {
        SymbolOverviewMainCardViewModel?.Activate();

        _isActive = true;
    }

    // Deactivates any existing card and clears the flag so a card created later stays inactive.
    public override void OnDeactivated()
    {
        SymbolOverviewMainCardViewModel?.Deactivate();

        _isActive = false;
    }

    protected override void CreateCards()
    {
        // Wraps the main card creation in a trace measurement. The label lambda is evaluated only
        // if the trace needs it.
        using (SystemTrace.Measure(() => "Resolve ISymbolOverviewRegularTradeMainCardViewModel", SystemTraceLoggingMode.Automatic))
        {
            // Creates the card once. Repeated calls reuse it instead of making a new card and
            // losing the old one undisposed.
            if (SymbolOverviewMainCardViewModel == null)
            {
                // Regular-trade variant with the favorite and status buttons enabled. Unlike the
                // quick-trade tab, it passes no extra string argument.
                SymbolOverviewMainCardViewModel = _symbolOverviewMainCardViewModelFactory.CreateForRegularTrade(SymbolContext, FavoriteButtonStatus.Enabled, StatusButtonStatus.Enabled);
            }

            // Applies the stored active state. If the tab is active, this also activates an
            // existing card again on repeated calls.
            if (_isActive) SymbolOverviewMainCardViewModel?.Activate();
        }

        // The base class builds the other cards after the main card is in place.
        base.CreateCards();
    }

    public override void Dispose()
    {
        // Disposes the main card, if it was ever created, before the base class disposes its own
        // cards and subscriptions.
        SymbolOverviewMainCardViewModel?.Dispose();

        base.Dispose();
    }
}
