/*
 * Builds a sheet that lists the enabled plugins as buttons ordered by SortOrder and lets the user
 * move one button onto another's position. The constructor turns the repository's enabled plugins
 * into button view models through a sorted collection, wraps that collection for the UI thread,
 * and re-sorts it whenever the persistence service raises SortingChanged. MoveItem does not
 * reorder the collection itself. It reads the two buttons at the given indexes, asks the
 * persistence service to move by their sort orders, and saves. The visible re-sort is driven by
 * the SortingChanged subscription.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.PluginsPanel;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings;

[Export(InstanceKind.Transient, typeof(IPluginReorderBottomSheetViewModel), typeof(PluginReorderBottomSheetViewModel))]
public sealed class PluginReorderBottomSheetViewModel : BottomSheetViewModelBase, IPluginReorderBottomSheetViewModel
{
    private readonly ISortedViewModelCollection<IPluginButtonViewModel> _pluginButtonsCollection;
    private readonly IPluginsPersistenceService _pluginsPersistenceService;

    public PluginReorderBottomSheetViewModel(INavigationService navigationService,
                                             INavigationCommandFactory navigationCommandFactory,
                                             IPluginRepository pluginRepository,
                                             IPluginButtonViewModelFactory buttonViewModelFactory,
                                             IViewModelCollectionFactory viewModelCollectionFactory,
                                             IPluginsPersistenceService pluginsPersistenceService)
        : base(navigationService, navigationCommandFactory)
    {
        _pluginsPersistenceService = pluginsPersistenceService;
        // Orders buttons ascending by SortOrder, so a plugin with order 1 comes before one with
        // order 3. Equal orders compare as 0.
        var comparer = new ItemsRelayComparer<IPluginButtonViewModel>((first, second) =>
                                                                          first.SortOrder.CompareTo(second.SortOrder));
        // Each button is created with no symbol context and no placement.
        _pluginButtonsCollection = viewModelCollectionFactory
            .CreateSorted(pluginRepository.EnabledPlugins,
                          p => buttonViewModelFactory.Create(p, null),
                          comparer);

        // The UI-thread wrapper is added to CompositeDisposable, so it is released together with
        // this view model.
        PluginButtons = _pluginButtonsCollection.AsUIThreadCollection()
                                                .AddTo(CompositeDisposable);

        // Each SortingChanged event re-sorts the existing buttons in place. The subscription ends
        // when CompositeDisposable is disposed.
        Observable.FromEvent(h => pluginsPersistenceService.SortingChanged += h,
                             h => pluginsPersistenceService.SortingChanged -= h)
                  .Subscribe(_ => _pluginButtonsCollection.Sort(false))
                  .AddTo(CompositeDisposable);
    }

    public UIThreadCollection<IPluginButtonViewModel> PluginButtons { get; }

    public bool IsSecondInitializationAllowed => false;

    /// <summary>
    /// The parameter is ignored. The list comes only from the repository's enabled plugins.
    /// </summary>
    public Task InitializeAsync(object parameter)
    {
        return Task.CompletedTask;
    }

    public override string Title => MobileStrings.ReorderPlugins;

    public override string AnalyticScreenId => "PluginReorderBottomSheet";

    public void MoveItem(int fromIndex, int toIndex)
    {
        // When the indexes are equal, the method returns before any move or save happens.
        if (fromIndex == toIndex)
        {
            return;
        }

        // The indexes are positions in the sorted collection, so the UI's indexes must match this
        // order. With sort orders 10, 20, 30, moving index 0 to index 2 calls Move(10, 30). An
        // index out of range makes ElementAt throw.
        var item = _pluginButtonsCollection.ElementAt(fromIndex);
        var targetItem = _pluginButtonsCollection.ElementAt(toIndex);

        _pluginsPersistenceService.Move(item.SortOrder, targetItem.SortOrder);
        _pluginsPersistenceService.Save();
    }
}
