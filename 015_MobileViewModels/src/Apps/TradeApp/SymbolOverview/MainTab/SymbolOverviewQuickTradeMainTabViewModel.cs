/*
 * Main tab of the symbol overview for quick trade. It adds a quick-trade main card on top of the
 * cards the base class builds. The main card is created lazily in CreateCards, only on the first
 * call, and is exposed through a property that raises change notification. The tab may be
 * activated before the card exists, so OnActivated and OnDeactivated record the state in
 * _isActive. CreateCards then activates a card created while the tab is already active. Dispose
 * releases the main card before the base class's resources.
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
/// Exported per instance, under both its interface and its concrete type, so each resolve gives a
/// separate tab with its own main card.
/// </summary>
[Export(InstanceKind.Instance, new Type[]
{
    typeof (ISymbolOverviewQuickTradeMainTabViewModel),
    typeof (SymbolOverviewQuickTradeMainTabViewModel)
})]
public class SymbolOverviewQuickTradeMainTabViewModel : SymbolOverviewMainTabViewModelBase, ISymbolOverviewQuickTradeMainTabViewModel
{
    private readonly ISymbolOverviewMainCardViewModelFactory _symbolOverviewMainCardViewModelFactory;

    // Tracks the last activation call so a card created later can be brought to the same state.
    private bool _isActive;

    private ISymbolOverviewQuickTradeMainCardViewModel _symbolOverviewQuickTradeMainCardViewModel;

    public SymbolOverviewQuickTradeMainTabViewModel(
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

    // Null until CreateCards first runs. The private setter raises PropertyChanged so bound views
    // pick up the card when it appears.
    public ISymbolOverviewQuickTradeMainCardViewModel SymbolOverviewMainCardViewModel
    {
        get => _symbolOverviewQuickTradeMainCardViewModel;
        private set
        {
            _symbolOverviewQuickTradeMainCardViewModel = value;

            RaisePropertyChanged(nameof(SymbolOverviewMainCardViewModel));
        }
    }

    // If CreateCards has not run yet there is no card to activate. The flag keeps the state so
    // CreateCards can apply it.
    public override void OnActivated()
    {
        SymbolOverviewMainCardViewModel?.Activate();

        _isActive = true;
    }

    // Clears the flag so a later CreateCards does not activate the card while the tab is inactive.
    public override void OnDeactivated()
    {
        SymbolOverviewMainCardViewModel?.Deactivate();

        _isActive = false;
    }

    protected override void CreateCards()
    {
        // Times the card creation under a trace label. The label is given as a lambda, so the
        // string is produced only when tracing needs it.
        using (SystemTrace.Measure(() => "Resolve ISymbolOverviewQuickTradeMainCardViewModel", SystemTraceLoggingMode.Automatic))
        {
            // Only the first call creates the card. Later calls keep the existing card, so no
            // earlier card is replaced without being disposed.
            if (SymbolOverviewMainCardViewModel == null)
            {
                // Builds the quick-trade variant with the favorite and status buttons enabled,
                // passing "symbolWindow" as the last argument.
                SymbolOverviewMainCardViewModel = _symbolOverviewMainCardViewModelFactory.CreateForQuickTrade(
                    SymbolContext,
                    FavoriteButtonStatus.Enabled,
                    StatusButtonStatus.Enabled,
                    "symbolWindow");
            }

            // Activates the card when the tab is already active. This also runs on later calls,
            // when the card already exists.
            if (_isActive) SymbolOverviewMainCardViewModel?.Activate();
        }

        // The base class builds the remaining cards after the main card has been set.
        base.CreateCards();
    }

    public override void Dispose()
    {
        // Disposes the main card first. It is still null if CreateCards never ran, and the null
        // check covers that case.
        SymbolOverviewMainCardViewModel?.Dispose();

        base.Dispose();
    }
}
