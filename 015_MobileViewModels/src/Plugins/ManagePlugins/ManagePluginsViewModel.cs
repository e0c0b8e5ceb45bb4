/*
 * Builds the plugin management list and keeps an IsEmpty flag in step with it. Plugins from the
 * repository pass through the broker-specific filter into an updatable collection. Each visible
 * plugin is mapped to an item view model by the injected factory, sorted by title and exposed as a
 * UI-thread collection. IsEmpty is read once at construction and re-read after every
 * UpdateFinished event of that collection. AddCommand pushes the store bottom sheet with no
 * parameter. The collection, command and event subscription are added to CompositeDisposable, so
 * the base Dispose releases them.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.Store;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.Reactive.Linq;

namespace Mobile.ViewModels.Plugins.ManagePlugins;

[Export(InstanceKind.Factory, typeof(IManagePluginsViewModel))]
public class ManagePluginsViewModel: ViewModel, IManagePluginsViewModel
{
    private readonly IThreadSafeField<bool> _isEmptyField;

    public ManagePluginsViewModel(
        IPluginRepository pluginRepository,
        INavigationService navigationService,
        IMobileRelayCommandFactory relayCommandFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IPluginInfo, IManagePluginsItemViewModel> managePluginsItemViewmodelFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IBrokerSpecificPluginsFilter brokerSpecificPluginsFilter,
        IPluginsPersistenceService pluginsPersistenceService
        )
    {
        // Filtering happens before view models are created, so only plugins accepted by the
        // broker-specific filter get a row.
        var visiblePlugins = filteredRepositoryItemsCollectionFactory.CreateUpdatable(
            pluginRepository.Plugins,
            brokerSpecificPluginsFilter);

        // Orders rows by title using the current culture and ignoring case: "alpha" sorts before
        // "Beta", and "chart" and "Chart" compare as equal.
        var comparer = new ItemsRelayComparer<IManagePluginsItemViewModel>(
            (first, second) => string.Compare(
                first.Title,
                second.Title,
                StringComparison.CurrentCultureIgnoreCase));

        var sortedPlugins = viewModelCollectionFactory.CreateSorted(visiblePlugins, managePluginsItemViewmodelFactory, comparer);

        // Wrapping for the UI thread comes last, so the bound list sees the filtered and sorted
        // result.
        Plugins = sortedPlugins.AsUIThreadCollection().AddTo(CompositeDisposable);

        // Sets the initial value from the collection as it is now; the UpdateFinished subscription
        // below keeps it current afterwards.
        _isEmptyField = ThreadSafeFields.CreateMutable(this, Plugins.IsEmpty());

        AddCommand = relayCommandFactory.Create(
            () => navigationService.Push(typeof(IStoreBottomSheetViewModel), null)).AddTo(CompositeDisposable);

        // Turns each UpdateFinished event into a Unit notification that drives RefreshIsEmpty, and
        // disposing the subscription removes the event handler.
        Observable
            .FromEvent(h => Plugins.UpdateFinished += h,
            h => Plugins.UpdateFinished -= h)
            .Subscribe(RefreshIsEmpty)
            .AddTo(CompositeDisposable);

    }

    public string AnalyticScreenId => "ManagePlugins";

    public string Title => MobileStrings.ManagePlugins;

    public IUIThreadCollection<IManagePluginsItemViewModel> Plugins { get; }

    public bool IsEmpty
    {
        get => _isEmptyField.Get();
        private set => _isEmptyField.Set(value, nameof(IsEmpty));
    }

    public IMobileCommand AddCommand { get; }

    /// <summary>
    /// The Unit argument carries no data; the flag is recomputed from the collection each time.
    /// </summary>
    private void RefreshIsEmpty(global::System.Reactive.Unit _)
    {
        IsEmpty = Plugins.IsEmpty();
    }

    public override void Dispose()
    {
        // Disposes the flag's field; the collection, command and subscription go with the base
        // CompositeDisposable.
        _isEmptyField.Dispose();
        base.Dispose();
    }
}
