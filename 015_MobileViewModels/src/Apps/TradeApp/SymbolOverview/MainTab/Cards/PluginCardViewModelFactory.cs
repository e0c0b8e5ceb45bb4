/*
 * Creates plugin card view models. The container resolves it once as a singleton, and it keeps the
 * shared services and commands infrastructure. Each Create call adds only the per-card values: the
 * plugin, the symbol context and the scroll flag. It returns a new PluginCardViewModel that
 * receives these shared dependencies.
 */
using System;
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Plugin;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// Exported as a singleton under its interface, so every card made through it shares these same
/// service instances.
/// </summary>
[Export(InstanceKind.Singleton, new Type[]
{
    typeof (IPluginCardViewModelFactory)
})]
public class PluginCardViewModelFactory : IPluginCardViewModelFactory
{
    private readonly IAnalyticService _analyticService;
    
    private readonly ICurrentCultureService _currentCultureService;

    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    private readonly IPluginMenuItemsViewModelFactory _pluginMenuItemsViewModelFactory;

    private readonly IPluginUrlParametersService _pluginUrlParametersService;
    
    private readonly IThemeProvider _themeProvider;

    private readonly ITopViewModelService _topViewModelService;

    public PluginCardViewModelFactory(
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IPluginUrlParametersService pluginUrlParametersService,
        IThemeProvider themeProvider,
        ICurrentCultureService currentCultureService,
        IPluginMenuItemsViewModelFactory pluginMenuItemsViewModelFactory,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _pluginUrlParametersService = pluginUrlParametersService;
        _themeProvider = themeProvider;
        _currentCultureService = currentCultureService;
        _pluginMenuItemsViewModelFactory = pluginMenuItemsViewModelFactory;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
    }

    // Returns a new card on every call, even for the same plugin and symbol context. Each card
    // sets up its own event subscriptions and culture listener, which are released by that card's
    // Dispose.
    public IPluginCardViewModel Create(IPluginInfo pluginInfo, ISymbolContext symbolContext, bool isScrollToCard)
    {
        return new PluginCardViewModel(
            pluginInfo,
            symbolContext,
            isScrollToCard,
            _mobileRelayCommandFactory,
            _pluginUrlParametersService,
            _themeProvider,
            _currentCultureService,
            _pluginMenuItemsViewModelFactory,
            _analyticService,
            _topViewModelService);
    }
}
