/*
 * Supplies the "add plugin" entry for the plugins panel. It builds the add-button view model from
 * its injected services, and it builds a one-item collection whose single item is a placeholder
 * object marking where that button goes. Both methods create new instances on every call and keep
 * no state of their own.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

[Export(typeof(IPluginElementsCollectionFactory))]
public sealed class PluginElementsCollectionFactory : IPluginElementsCollectionFactory
{
    private readonly IAnalyticService _analyticService;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly INavigationService _navigationService;
    private readonly IPluginModelFactory _pluginModelFactory;
    private readonly IPluginRepository _pluginRepository;
    private readonly ITopViewModelService _topViewModelService;

    public PluginElementsCollectionFactory(IMobileRelayCommandFactory mobileRelayCommandFactory,
                                           IPluginModelFactory pluginModelFactory,
                                           IPluginRepository pluginRepository,
                                           INavigationService navigationService,
                                           IAnalyticService analyticService,
                                           ITopViewModelService topViewModelService)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _pluginModelFactory = pluginModelFactory;
        _pluginRepository = pluginRepository;
        _navigationService = navigationService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
    }

    /// <summary>
    /// Returns a new add-button view model on each call, wired to the same injected services.
    /// </summary>
    public IAddPluginButtonViewModel CreateAddPluginButton()
    {
        return new AddPluginButtonViewModel(_mobileRelayCommandFactory, _pluginModelFactory, _pluginRepository,
                                            _navigationService, _analyticService, _topViewModelService);
    }

    /// <summary>
    /// The entry is a plain object, not an IPluginInfo, so a view model factory over the joined
    /// collection can tell it from the plugins.
    /// </summary>
    public IRepositoryItems<object> CreateAddPluginButtonCollection()
    {
        // Each call builds a fresh one-element collection around a new object. A joined list
        // therefore gets exactly one add entry from each collection made, and entries from
        // different calls never compare equal.
        return new RepositoryItemsCollection<object>(new[] { new object() });
    }
}
