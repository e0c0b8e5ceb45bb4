/*
 * Singleton factory that captures the shared dependencies of the plugins card once and creates a
 * new SymbolOverviewPluginsCardViewModel on every Create call. Only the symbol context and the
 * optional plugin Id vary per card. All other arguments are the same instances for every card this
 * factory produces.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// Registered as a single instance, so the repository, filters and factories captured below are
/// shared by every plugins card it creates.
/// </summary>
[Export(typeof(ISymbolOverviewPluginsCardViewModelFactory), InstanceKind.Singleton)]
public class SymbolOverviewPluginsCardViewModelFactory : ISymbolOverviewPluginsCardViewModelFactory
{
    private readonly IFilteredRepositoryItemsCollectionFactory _filteredRepositoryItemsCollectionFactory;
    private readonly IPluginCardViewModelFactory _pluginCardViewModelFactory;
    private readonly IPluginRepository _pluginRepository;
    private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;
    private readonly ISymbolOverviewEmbeddedPluginsFilter _symbolOverviewEmbeddedPluginsFilter;
    private readonly IBrokerSpecificPluginsFilter _brokerSpecificPluginsFilter;
    private readonly IViewModelCollectionFactory _viewModelCollectionFactory;

    public SymbolOverviewPluginsCardViewModelFactory(
        IPluginRepository pluginRepository, 
        IPluginCardViewModelFactory pluginCardViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        ISymbolOverviewEmbeddedPluginsFilter symbolOverviewEmbeddedPluginsFilter,
        IBrokerSpecificPluginsFilter brokerSpecificPluginsFilter,
        ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
        _pluginRepository = pluginRepository;
        _pluginCardViewModelFactory = pluginCardViewModelFactory;
        _viewModelCollectionFactory = viewModelCollectionFactory;
        _filteredRepositoryItemsCollectionFactory = filteredRepositoryItemsCollectionFactory;
        _symbolOverviewEmbeddedPluginsFilter = symbolOverviewEmbeddedPluginsFilter;
        _brokerSpecificPluginsFilter = brokerSpecificPluginsFilter;
        _singularAsyncOperationFactory = singularAsyncOperationFactory;
    }

    /// <summary>
    /// Returns a new card on each call and keeps no reference to it, so disposing the card is up to
    /// the caller.
    /// </summary>
    public ISymbolOverviewPluginsCardViewModel Create(ISymbolContext symbolContext, long? pluginId)
    {
        // A null pluginId yields a card that loads nothing extra and flags no plugin card.
        return new SymbolOverviewPluginsCardViewModel(symbolContext, pluginId, _pluginRepository, _pluginCardViewModelFactory, _viewModelCollectionFactory, _filteredRepositoryItemsCollectionFactory, _symbolOverviewEmbeddedPluginsFilter, _brokerSpecificPluginsFilter, _singularAsyncOperationFactory);
    }
}
