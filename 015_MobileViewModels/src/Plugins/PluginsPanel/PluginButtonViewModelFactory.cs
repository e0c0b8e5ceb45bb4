/*
 * Holds the services that every plugin button needs and builds one PluginButtonViewModel per call.
 * The caller provides the plugin info, an optional symbol context and an optional placement. The
 * factory keeps no state beyond the injected services.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

[Export(typeof(IPluginButtonViewModelFactory))]
public sealed class PluginButtonViewModelFactory : IPluginButtonViewModelFactory
{
    private readonly IAnalyticService _analyticService;
    private readonly IMobileRelayCommandFactory _commandFactory;
    private readonly INavigationService _navigationService;
    private readonly ITopViewModelService _topViewModelService;

    public PluginButtonViewModelFactory(IMobileRelayCommandFactory commandFactory,
                                        INavigationService navigationService,
                                        IAnalyticService analyticService,
                                        ITopViewModelService topViewModelService)
    {
        _commandFactory = commandFactory;
        _navigationService = navigationService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
    }

    /// <summary>
    /// Each call returns a new button. The caller owns it and must dispose it, so that the button's
    /// subscription to the plugin's icon event is removed.
    /// </summary>
    public IPluginButtonViewModel Create(IPluginInfo info, ISymbolContext? symbolContext,
                                         PluginPlacement? pluginPlacement = null)
    {
        return new PluginButtonViewModel(info, symbolContext, _commandFactory, _navigationService, _analyticService,
                                         _topViewModelService, pluginPlacement);
    }
}
