/*
 * Plugin cards section of the symbol overview. Enabled plugins from the repository pass through a
 * composite of the embedded-plugins filter and the broker-specific filter into an updatable
 * filtered collection. Each plugin is mapped to a plugin card flagged when its Id equals the
 * requested pluginId, and the cards are exposed as a UI thread collection. A singular async
 * operation loads the requested plugin by Id when one is given. IsVisible is refreshed on every
 * change of the filtered collection, so the section shows only while at least one card exists.
 */
using System.Linq;
using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public class SymbolOverviewPluginsCardViewModel :ViewModel, ISymbolOverviewPluginsCardViewModel
{
    private readonly IFilteredRepositoryItemsCollection<IPluginInfo> _filteredPlugins;
    private readonly ICalculatedField<bool> _isVisibleField;
    /// <summary>
    /// Null means no specific plugin was requested: LoadPlugin does nothing, and p.Id == pluginId
    /// flags no card.
    /// </summary>
    private readonly long? _pluginId;
    private readonly IPluginRepository _pluginRepository;
    private readonly ISingularAsyncOperation _singularAsyncOperation;

    public SymbolOverviewPluginsCardViewModel(ISymbolContext symbolContext, 
        long? pluginId, 
        IPluginRepository pluginRepository,
        IPluginCardViewModelFactory pluginCardViewModelFactory, 
        IViewModelCollectionFactory viewModelCollectionFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        ISymbolOverviewEmbeddedPluginsFilter symbolOverviewEmbeddedPluginsFilter,
        IBrokerSpecificPluginsFilter brokerSpecificPluginsFilter,
        ISingularAsyncOperationFactory singularAsyncOperationFactory)
    {
        _pluginId = pluginId;
        _pluginRepository = pluginRepository;
        // Both filters are combined into one, so a plugin must satisfy the composite to produce a
        // card.
        var compositeFilter = new CompositeRepositoryItemsFilter<IPluginInfo>(symbolOverviewEmbeddedPluginsFilter, brokerSpecificPluginsFilter);
        _filteredPlugins = filteredRepositoryItemsCollectionFactory.CreateUpdatable(pluginRepository.EnabledPlugins, compositeFilter);
        
        PluginCards = viewModelCollectionFactory
            .Create<IPluginInfo, IPluginCardViewModel>(
                _filteredPlugins, p => pluginCardViewModelFactory.Create(p, symbolContext, p.Id == pluginId))
            .AsUIThreadCollection();
        
        // Evaluates PluginCards.Any() only when RaiseIsVisible refreshes it after a filtered
        // collection change.
        _isVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), () => PluginCards.Any());
        
        // Added to the base's CompositeDisposable, so base.Dispose releases the operation, unlike
        // the two collections that Dispose releases explicitly.
        _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(SymbolOverviewPluginsCardViewModel), LoadPlugin).AddTo(CompositeDisposable);
        _singularAsyncOperation.Start(null);
        
        _filteredPlugins.Changed += RaiseIsVisible;
    }

    public UIThreadCollection<IPluginCardViewModel> PluginCards { get; }
    
    public bool IsVisible => _isVisibleField.Value;

    private async Task LoadPlugin(IPublicCancellationToken cancellationToken)
    {
        if (_pluginId is not null)
        {
            await _pluginRepository.GetOrLoadById(_pluginId.Value);
        }
    }

    private void RaiseIsVisible()
    {
        _isVisibleField.Refresh();
    }

    public override void Dispose()
    {
        // Unhooked before the collections are disposed so no refresh runs against disposed
        // collections.
        _filteredPlugins.Changed -= RaiseIsVisible;
        // The card collection is disposed before the filtered collection it was built from.
        PluginCards.Dispose();
        _filteredPlugins.Dispose();
        base.Dispose();
    }
}
