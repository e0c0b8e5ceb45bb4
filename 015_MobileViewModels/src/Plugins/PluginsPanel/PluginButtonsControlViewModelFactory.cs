/*
 * Application-wide factory for plugin button panels. The repository, collection factories, button
 * factory and persistence service are injected once and passed on unchanged. Create supplies the
 * per-panel filter, placement and symbol context. Each call returns a new
 * PluginButtonsControlViewModel that owns its own collections and subscriptions. Panels therefore
 * share only the injected services.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Joint;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

/// <summary>
/// Registered once per application under its interface, so every caller gets this instance and
/// every panel it creates receives the same service instances.
/// </summary>
[Export(InstanceKind.SingleInstancePerApplication, typeof(IPluginButtonsControlViewModelFactory))]
public class PluginButtonsControlViewModelFactory : IPluginButtonsControlViewModelFactory
{
    private readonly IPluginElementsCollectionFactory _buttonsCollectionFactory;
    private readonly IPluginButtonViewModelFactory _buttonViewModelFactory;
    private readonly IFilteredRepositoryItemsCollectionFactory _filteredRepositoryItemsCollectionFactory;
    private readonly IJointRepositoryItemsCollectionFactory _jointRepositoryItemsCollectionFactory;
    private readonly IPluginRepository _pluginRepository;
    private readonly IPluginsPersistenceService _pluginsPersistenceService;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

    public PluginButtonsControlViewModelFactory(
        IPluginElementsCollectionFactory buttonsCollectionFactory,
        IPluginRepository pluginRepository,
        IPluginButtonViewModelFactory buttonViewModelFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IJointRepositoryItemsCollectionFactory jointRepositoryItemsCollectionFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IPluginsPersistenceService pluginsPersistenceService)
    {
        _buttonsCollectionFactory = buttonsCollectionFactory;
        _pluginRepository = pluginRepository;
        _buttonViewModelFactory = buttonViewModelFactory;
        _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
        _jointRepositoryItemsCollectionFactory = jointRepositoryItemsCollectionFactory;
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _pluginsPersistenceService = pluginsPersistenceService;
    }

    /// <summary>
    /// Arguments go in the order the view model's constructor expects: the three per-call values
    /// first, then the stored services. The factory keeps no reference to the result, so disposing
    /// it is up to the caller.
    /// </summary>
    public IPluginButtonsControlViewModel Create(IRepositoryItemsFilter<IPluginInfo> filter, PluginPlacement pluginPlacement, ISymbolContext symbolContext)
    {
        return new PluginButtonsControlViewModel(filter,
            pluginPlacement,
            symbolContext,
            _buttonsCollectionFactory,
            _pluginRepository,
            _buttonViewModelFactory,
            _filteredRepositoryItemsCollectionFactory,
            _jointRepositoryItemsCollectionFactory,
            _viewModelCollectionFactory,
            _pluginsPersistenceService);
    }
}
